using System.Runtime.Serialization;

namespace ZENMETRA.Common.Utils.Serialization
{
	/// <summary>
	/// Serializer/Deserializer default interface for object serialization in 
	/// ZENMETRA applications.
	/// </summary>
	public interface INSerialization
	{
		/// <summary>
		/// Serializes an object of TObjectType to string
		/// </summary>
		string Serialize<TObjectType>( TObjectType objToSerialize );

		/// <summary>
		/// Serializes an object of TObjectType to string
		/// </summary>
		string Serialize( object objToSerialize );

		/// <summary>
		/// Deserializes an object of type ReturnType
		/// </summary>
		ReturnType Deserialize<ReturnType>( string streamedObj );

		/// <summary>
		/// Deserializes an object of type ReturnType
		/// </summary>
		object Deserialize( string streamedObj );

		/// <summary>
		/// Deserializes an object of type ReturnType
		/// </summary>
		object Deserialize( string streamedObj, System.Type instanceType );

		/// <summary>
		/// This is the default binder to deserialize a polymophic type.
		/// Topically this is a NET specific operation mainly needed
		/// in derserialzation phase and the type is needed.
		/// </summary>
		SerializationBinder DefaultBinder
		{
			// Binder used to resolve types when the text does not name a type known to the caller.
			get;
			set;
		}

	}
}
