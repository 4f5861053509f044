/*
 * Trace severity from Fatal 1 to Verbose 5. No member has value 0, so default(NTraceLevel) is
 * unnamed.
 */
using System.Runtime.Serialization;

using ZENMETRA.Common.Types.Settings;

namespace ZENMETRA.Common.Types.Trace
{
	[DataContract( Name = "NTraceLevel", Namespace = "http://www.vendor.example/ZENMETRA/" )]
	public enum NTraceLevel
	{  
		[EnumMember]
		Fatal = 1,
		[EnumMember]
		Error = 2,
		[EnumMember]
		Warning = 3,
		[EnumMember]
		Info = 4,
		[EnumMember]
		Verbose = 5
	}
}
