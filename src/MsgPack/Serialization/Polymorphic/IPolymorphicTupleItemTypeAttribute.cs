namespace MsgPack.Serialization.Polymorphic
{
	/// <summary>
	///		The interface of polymorphic serialization tuple item informtion..
	/// </summary>
	internal interface IPolymorphicTupleItemTypeAttribute : IPolymorphicHelperAttribute
	{
		/// <summary>
		/// Tuple item this attribute applies to.
		/// </summary>
		int ItemNumber { get; }
	}
}
