/*
 * Names the resource key used to look up a member's display name, at most one per member.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsDisplayNameResourceAttribute", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsDisplayNameResourceAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public string ResourceKey { get; set; }

        #endregion

        #region Ctor & Dtor

        public NSettingsDisplayNameResourceAttribute() : this(string.Empty) { }

        /// <summary>
        /// ToDisplayNameAttribute uses this key for every language and falls back to the property
        /// name when the property has no such attribute.
        /// </summary>
        public NSettingsDisplayNameResourceAttribute(string resourceKey) {
            this.ResourceKey = resourceKey;
        }

        #endregion
    }
}
