/*
 * Exchange server versions as a data contract enum with implicit values 0 to 4. Inserting a member
 * shifts the values of all later ones.
 */
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Mail
{
	[DataContract( Name = "ExchangeServerVersion", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum ExchangeServerVersion
	{
		[EnumMember]
		Exchange2007_SP1,

		[EnumMember]
		Exchange2010,
        
		[EnumMember]
		Exchange2010_SP1,

		[EnumMember]
		Exchange2010_SP2,

		[EnumMember]
		Exchange2013
	}
}
