namespace MsgPack.Serialization.Polymorphic
{
	/// <summary>
	///		Polymorphic serialization helper attribute interface.
	/// </summary>
	internal interface IPolymorphicHelperAttribute
	{
		/// <summary>
		/// Tells whether the attribute applies to the member itself, its collection items,
		/// dictionary keys or tuple items.
		/// </summary>
		PolymorphismTarget Target { get; }
	}
}
