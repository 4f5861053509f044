namespace MsgPack.Serialization.AbstractSerializers
{
	/// <summary>
	///		Represents an atomic construct of IL.
	/// </summary>
	/// <seealso cref="TraceableEmittingUnit"/>
	/// <seealso cref="Construct"/>.
	internal interface ICodeConstruct
	{
		/// <summary>
		/// The type definition that owns this construct, so the IL it emits is bound to that type.
		/// </summary>
		TypeDefinition ContextType { get; }
	}
}
