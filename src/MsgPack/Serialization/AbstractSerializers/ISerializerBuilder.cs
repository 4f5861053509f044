using System;

namespace MsgPack.Serialization.AbstractSerializers
{
	/// <summary>
	///		Defines factory methods for <see cref="MessagePackSerializer{T}"/>.
	/// </summary>
	internal interface ISerializerBuilder
	{
		/// <summary>
		/// Builds the serializer object for the concrete type, with the given polymorphism schema
		/// applied to its members.
		/// </summary>
		MessagePackSerializer BuildSerializerInstance( SerializationContext context, Type concreteType, PolymorphismSchema schema );
	}

}
