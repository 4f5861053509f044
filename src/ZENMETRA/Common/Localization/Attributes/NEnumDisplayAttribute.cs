/*
 * A display name attribute for enum fields. When given an enum resource ID, it translates through
 * NLanguageResourcePoolManager on every read; otherwise it returns the fixed name. An unassigned
 * name throws.
 */
using ZENMETRA.Common.Localization.ResourcePool;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.ComponentModel;

namespace ZENMETRA.Common.Localization.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NEnumDisplayAttribute : DisplayNameAttribute
    {
        private Enum ResourceID;
        public NEnumDisplayAttribute(string displayName, object resourceEnum = null) : base(displayName) {
            if (displayName.NotAssigned())
                throw new Exception($"Cannot set {nameof(displayName)} param for type {this.GetType().Name}");

            // A non-enum resource argument makes this cast throw InvalidCastException.
            this.ResourceID = resourceEnum.Assigned() ? (Enum)resourceEnum : default (Enum);
        }

        public override string DisplayName
        {
            get => ResourceID.Assigned() ? NLanguageResourcePoolManager.TranslateFromResourcePool(ResourceID) : base.DisplayName;
        }
    }
}
