namespace MsgPack.Serialization.Polymorphic
{
	/// <summary>
	///		Defines incoding type of <see cref="IPolymorphicTypeEncoding"/>.
	/// </summary>
	internal enum TypeInfoEncoding : byte
	{
		/// <summary>
		///		No encoding. Type informatoin will be transfered as T_TYPE_CODE.
		/// </summary>
		KnownType = 0,

		/// <summary>
		///		No compressed encoding. Assembly qualified name will be transferd as RAW.
		/// </summary>
		RawCompressed = 1
	}
}
