using System;

namespace MsgPack.Serialization.Polymorphic
{
	/// <summary>
	///		The interface of polymorphic serialization known type information.
	/// </summary>
	internal interface IPolymorphicKnownTypeAttribute : IPolymorphicHelperAttribute
	{
		/// <summary>
		/// Type bound to TypeCode; type code and binding type must map one to one for unpacking to
		/// work.
		/// </summary>
		Type BindingType { get; }

		string TypeCode { get; }
	}
}
