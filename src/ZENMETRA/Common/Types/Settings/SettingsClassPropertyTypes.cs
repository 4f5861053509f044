/*
 * Kinds used as ClassType in the settings DTO interfaces, with implicit values 0 to 5 from
 * Primitive to Array.
 */
using System;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
	[DataContract( Name = "SettingsClassPropertyTypes", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum SettingsClassPropertyTypes
	{
		[EnumMember]
		Primitive,

		[EnumMember]
		Enum,

		[EnumMember]
		Class,

		[EnumMember]
		Nullable,

		[EnumMember]
		List,

		[EnumMember]
		Array
	}
}
