namespace MsgPack.Serialization.AbstractSerializers
{
	/// <summary>
	///		Provides field name constants.
	/// </summary>
	/// <remarks>
	///		Currently, each field have same name as a property which return the field.
	/// </remarks>
	internal static class FieldName
	{
		/// <summary>
		/// Generated code refers to fields by these exact strings, so a renamed value must match
		/// the field name the builder emits.
		/// </summary>
		public const string PackOperationList = "_packOperationList";
		public const string PackOperationTable = "_packOperationTable";
		public const string UnpackOperationList = "_unpackOperationList";
		public const string UnpackOperationTable = "_unpackOperationTable";
		public const string UnpackTo = "_unpackTo";
		public const string MemberNames = "_memberNames";
	}
}
