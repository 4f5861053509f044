/*
 * A display name attribute whose text comes from NLanguageResource.Translate on every read, using
 * a resource type and resource name. The ResourceEnum constructor supplies that enum's type and
 * member name as the pair.
 */
using ZENMETRA.Common.Localization.Resource;
using System;
using System.ComponentModel;

namespace ZENMETRA.Common.Localization.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class NDisplayNameAttribute : DisplayNameAttribute, IEnumDisplayName
    {
        public Type ResourceType { get; private set; }
        public string Resource { get; private set; }
        public override string DisplayName => NLanguageResource.Translate(ResourceType, Resource);
        public NDisplayNameAttribute(ZENMETRA.Common.Localization.Resource.ResourceEnum lang) : this(lang.GetType(), lang.ToString()) { }
        public NDisplayNameAttribute(Type resType, string resource)
        {
            this.ResourceType = resType;
            this.Resource = resource;
        }
        /// <summary>
        /// IEnumDisplayName callers get the same translated text through this method.
        /// </summary>
        public string GetDisplayName() => this.DisplayName;
    }
}
