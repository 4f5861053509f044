/*
 * Service registry kinds, marked both Serializable and as a data contract; EurekaServer is the
 * single member, value 0.
 */
using System;

using System.Runtime.Serialization;
using ZENMETRA.Common.Types.Settings;

namespace ZENMETRA.Common.Types.Settings.ServiceRegistry
{
	[Serializable]
	[DataContract( Name = "ServiceRegistryTypes", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum ServiceRegistryTypes
	{
		[EnumMember]
		EurekaServer
	}
}
