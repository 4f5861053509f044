/*
 * A description attribute that can translate itself. When given an enum resource ID, Description
 * is fetched from NLanguageResourcePoolManager on every read; otherwise it returns the fixed text.
 * GetDescription falls back to the member name when no attribute is present.
 */
using ZENMETRA.Common.Localization.ResourcePool;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.ComponentModel;

namespace ZENMETRA.Common.Localization.Attributes
{
	[AttributeUsage(AttributeTargets.All)]
	public class NDescriptionAttribute : DescriptionAttribute
	{
		private Enum ResourceID;
		public NDescriptionAttribute(string description, object resourceEnum = null) : base(description)
		{
			if (description.NotAssigned())
				throw new Exception($"Cannot set {nameof(description)} param for type {this.GetType().Name}");

			// C# attribute arguments cannot have the type System.Enum, so the ID arrives as
			// object; a non-enum argument makes this cast throw.
			this.ResourceID = resourceEnum.Assigned() ? (Enum)resourceEnum : default(Enum);
		}

		public override string Description
		{
			get => ResourceID.Assigned() ? NLanguageResourcePoolManager.TranslateFromResourcePool(ResourceID) : base.Description;
		}

		public static string GetDescription(Enum enumValue)
		{
			NDescriptionAttribute resIDAttr = enumValue.GetCustomAttribute<NDescriptionAttribute>(true);
			return resIDAttr.Assigned() ? resIDAttr.Description : enumValue.ToString();
		}
	}
}
