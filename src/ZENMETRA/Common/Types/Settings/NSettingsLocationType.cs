/*
 * Two settings location kinds, Service and Local, as a data contract enum.
 */
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
	[DataContract( Name = "NSettingsLocationType", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum NSettingsLocationType
	{
		[EnumMember]
		Service,

		[EnumMember]
		Local
	}
}
