/*
 * Database kinds a setting can name, as a data contract enum.
 */
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
	[DataContract( Name = "NSettingDbType", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum NSettingDbType
	{
		[EnumMember]
		SqlServer,

		[EnumMember]
		Oracle
	}
}
