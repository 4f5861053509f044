/*
 * Holds four constant strings used as method name prefixes; changing one changes every name built
 * from it.
 */
namespace MsgPack.Serialization.AbstractSerializers
{
	/// <summary>
	///		Provides method name prefixes.
	/// </summary>
	internal static class MethodNamePrefix
	{
		public const string PackValue = "PackValueOf";
		public const string UnpackValue = "UnpackValueOf";
		public const string UnpackFrom = "UnpackFrom";
		public const string SetUnpackedValueOf = "SetUnpackedValueOf";
	}
}
