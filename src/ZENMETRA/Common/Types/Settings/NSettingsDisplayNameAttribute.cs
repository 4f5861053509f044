/*
 * A display name for a settings class or property, optionally tied to a language; several may sit
 * on one member, one per language.
 */
#region Using Directives

using ZENMETRA.Common.Localization;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings
{
    [Serializable]
    [DataContract(Name = "NSettingsDisplayNameAttribute", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class NSettingsDisplayNameAttribute : Attribute
    {
        #region Public Properties
        [DataMember]
        public LanguageTypeEnum? LanguageType { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Gives an empty name with a null LanguageType; ToDisplayNameAttribute discards instances
        /// without a language and puts a translation from the resource pool in their place.
        /// </summary>
        public NSettingsDisplayNameAttribute() : this(string.Empty) { }

        public NSettingsDisplayNameAttribute(string displayName)
        {
            this.DisplayName = displayName;
        }

        public NSettingsDisplayNameAttribute(LanguageTypeEnum languageType, string displayName)
        {
            this.DisplayName = displayName;
            this.LanguageType = languageType;
        }

        #endregion
    }
}
