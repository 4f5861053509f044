namespace MsgPack.Serialization.CollectionSerializers
{
	/// <summary>
	///		Represents collection instnace factory interface.
	/// </summary>
	interface ICollectionInstanceFactory
	{
		/// <summary>
		///		Create instance.
		/// </summary>
		/// <param name="initialCapacity">The initial capacity of the collection.</param>
		/// <returns>A collection. Must not be <c>null</c>.</returns>
		object CreateInstance( int initialCapacity );
	}
}
