/*
 * Attaches description text to a property, optionally tagged with a language, and exposes both
 * values for serialization.
 */
using ZENMETRA.Common.Localization;
using System;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    /// <summary>
    /// Several instances may sit on one property, such as one description per language.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NSettingsDescriptionAttribute", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class NSettingsDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Stays null unless the language constructor is used.
        /// </summary>
        [DataMember]
        public LanguageTypeEnum? LanguageType { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Chains to an empty string, so Description starts non-null.
        /// </summary>
        public NSettingsDescriptionAttribute() : this(string.Empty)
        {
        }

        public NSettingsDescriptionAttribute(string description)
        {
            Description = description;
        }

        public NSettingsDescriptionAttribute(LanguageTypeEnum languageType, string displayName)
        {
            // The displayName argument is stored as the description.
            Description = displayName;
            LanguageType = languageType;
        }
    }
}
