/*
 * Tags an enum field with a positive error number. A zero or negative number throws
 * ArgumentOutOfRangeException with a translated message when the attribute is constructed.
 */
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Utils.Extensions;
using System;

namespace ZENMETRA.Common.ErrorRepository.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class NProjectErrorCodeAttribute : Attribute
	{
		public int ErrorCode { get; private set; }
		public NProjectErrorCodeAttribute(int errNo)
		{
			if (errNo <= 0) throw new ArgumentOutOfRangeException(nameof(errNo), Translator.Translate(ResourceEnum.ValueMustBeGreaterThan, true).Value);
			this.ErrorCode = errNo;
		}
		/// <summary>
		/// This text is what duplicate checks group by and what a full error code ends with.
		/// </summary>
		public override string ToString() => ErrorCode.ToString().FillWPrefix('0', 4);
	}
}
