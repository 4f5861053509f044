/*
 * Extension giving an enum member's NEnumDisplayAttribute display name, or the member name when
 * the field has none.
 */
using ZENMETRA.Common.Utils.Extensions;
using System;

namespace ZENMETRA.Common.Localization.Attributes
{
	public static class Translator
	{
		public static string GetDisplayName(this Enum enumValue)
		{
			NEnumDisplayAttribute resIDAttr = enumValue.GetCustomAttribute<NEnumDisplayAttribute>(true);
			return resIDAttr.Assigned() ? resIDAttr.DisplayName : enumValue.ToString();
		}
	}
}
