/*
 * Contract for running serializer code generation, which yields a sequence of results, and for
 * reading the serialization context it uses.
 */
using System.Collections.Generic;
using System.Security;

namespace MsgPack.Serialization.AbstractSerializers
{
	/// <summary>
	///		Represents code generation context.
	/// </summary>
	internal interface ISerializerCodeGenerationContext
	{
		[SecuritySafeCritical]
		IEnumerable<SerializerCodeGenerationResult> Generate();

		SerializationContext SerializationContext
		{
			[SecuritySafeCritical]
			get;
		}
	}
}
