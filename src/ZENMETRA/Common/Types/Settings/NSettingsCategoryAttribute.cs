/*
 * A category label for a settings class or property, optionally bound to one language.
 * AllowMultiple lets a member carry one label per language. ToCategoryAttribute keeps only
 * instances whose LanguageType is set and adds translated ones for the missing languages.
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
    [DataContract(Name = "NSettingsCategoryAttribute", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class NSettingsCategoryAttribute : Attribute
    {
        #region Public Properties
        [DataMember]
        public LanguageTypeEnum? LanguageType { get; set; }

        [DataMember]
        public string Category { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Leaves LanguageType null, so the generator drops such an instance.
        /// </summary>
        public NSettingsCategoryAttribute() : this(string.Empty) { }

        public NSettingsCategoryAttribute(string category)
        {
            this.Category = category;
        }

        public NSettingsCategoryAttribute(LanguageTypeEnum languageType, string category)
        {
            this.Category = category;
            this.LanguageType = languageType;
        }

        #endregion
    }
}
