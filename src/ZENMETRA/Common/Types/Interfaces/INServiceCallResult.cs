namespace ZENMETRA.Common.Types.Interfaces
{
	/// What is the benefit of this strong typed generide structure instead of duck typing 
	/// by using the structure what we've used up to now.
	/// 1- Clear understanding with less effort and no analysis needed:
	///    By inspecting class definition (interface) the programmer could see easily 
	///    what the result set contains.
	/// 2- Less maintenance effort related to change:
	///    When any change occured in result list new properties and new enum values
	///    the programmer sees the new values instantly int the result class. No seeking
	///    from sharepoint site.
	/// 3- Documentation makes easier:
	///    Since the categorized, class level result set defined in one point proper  
	///    and detailed documentation could be prepared for system wide usage. In the same way,  
	///    this documantation could find much place in the unit test.

	// Result value for service: 
	public interface INServiceCallResult<TCallStatusType>
		where TCallStatusType : struct
	{
		/// <summary>
		/// Status enum of the call; CallStatusStr is read only and has no setter, so it cannot be
		/// set apart from it.
		/// </summary>
		TCallStatusType CallStatus { get; set; }

		string CallStatusStr { get; }


		/// <summary>
		/// Text for the user about the status; the detail text holds the longer explanation.
		/// </summary>
		string CallStatusText { get; set; }

		string CallStatusDetailText { get; set; }
	}
}
