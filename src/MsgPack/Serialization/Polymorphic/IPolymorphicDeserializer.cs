using System.Threading;
using System.Threading.Tasks;

namespace MsgPack.Serialization.Polymorphic
{
	/// <summary>
	///		Internal helper interface for polymorphic deserialization.
	/// </summary>
	internal interface IPolymorphicDeserializer
	{
		/// <summary>
		///		Implement for <see cref="MessagePackSerializer.UnpackFrom"/>
		/// </summary>
		/// <param name="unpacker"><see cref="Unpacker"/></param>
		/// <returns>Obbject unpacked.</returns>
		object PolymorphicUnpackFrom( Unpacker unpacker );

		/// <summary>
		///		Implement for <see cref="MessagePackSerializer.UnpackFromAsync"/>
		/// </summary>
		/// <param name="unpacker"><see cref="Unpacker"/></param>
		/// <param name="cancellationToken"><see cref="CancellationToken"/></param>
		/// <returns>Obbject unpacked as task result.</returns>
		Task<object> PolymorphicUnpackFromAsync( Unpacker unpacker, CancellationToken cancellationToken );
	}
}
