namespace MsgPack.Serialization.AbstractSerializers
{
	/// <summary>
	///		Represents classes which generates serializer class IL for its types .
	/// </summary>
	internal interface ISerializerCodeGenerator
	{
		/// <summary>
		/// Emits serializer code for the concrete type into the context; the item schema applies to
		/// collection items.
		/// </summary>
		void BuildSerializerCode( ISerializerCodeGenerationContext context, System.Type concreteType, PolymorphismSchema itemSchema );
	}
}
