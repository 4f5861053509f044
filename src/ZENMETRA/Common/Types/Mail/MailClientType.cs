/*
 * Mail client kinds as a data contract enum with implicit values 0 to 2.
 */
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Mail
{
	[DataContract( Name = "MailClientType", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum MailClientType
	{
		[EnumMember]
		Exchange,

		[EnumMember]
		Smtp,

		[EnumMember]
		SmtpOauth
	}
}
