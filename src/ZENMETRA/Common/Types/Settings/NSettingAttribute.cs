/*
 * Describes how one settings property is stored and shown: its type, category, texts, visibility,
 * read-only and required flags, default value, numeric range, validation script, uniqueness key
 * and display order. GetSettingsAttribute builds the effective description from a property's whole
 * attribute list. It takes the NSettingAttribute found there, or a fresh default one, and
 * MergeAttributes then overwrites its fields from the separate per-aspect attributes in the same
 * list. NSettingsMetadata reads Serialize and SerializeName to pick and key serialized properties.
 * NSettingsObjectConverter turns the texts and flags into component-model attributes.
 */
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    /// <summary>
    /// At most one per property (AllowMultiple is false), and overriding properties inherit it; the
    /// DataContract lets the attribute and its values be serialized.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NSettingAttribute", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingAttribute : Attribute
    {
        /// <summary>
        /// Setting tipi
        /// </summary>
        [DataMember]
        public NSettingType Type { get; set; }

        /// <summary>
        /// Belonging Category
        /// </summary>
        [DataMember]
        public string Category { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Is visible?
        /// </summary>
        [DataMember]
        public bool Visible { get; set; }

        /// <summary>
        /// Is Readonly?
        /// </summary>
        [DataMember]
        public bool Readonly { get; set; }

        /// <summary>
        /// Is Serialize?
        /// </summary>
        [DataMember]
        public bool Serialize { get; set; }

        /// <summary>
        /// NSettingsMetadata uses this as the dictionary key for the property, or the property's
        /// own name when this is null or empty, so these keys must not repeat within one settings
        /// type or Dictionary.Add throws.
        /// </summary>
        [DataMember]
        public string SerializeName { get; set; }

        /// <summary>
        /// Left null by the constructor; a named argument or a language-neutral
        /// NSettingsDisplayNameAttribute in MergeAttributes fills it.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Is required?
        /// </summary>
        [DataMember]
        public bool Required { get; set; }

        /// <summary>
        /// Default value
        /// </summary>
        [DataMember]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Max value
        /// </summary>
        [DataMember]
        public double MaxValue { get; set; }

        /// <summary>
        /// Min value
        /// </summary>
        [DataMember]
        public double MinValue { get; set; }

        [DataMember]
        public string CustomFormAssemblyQualifiedName { get; set; }

        /// <summary>
        /// Validation kodu
        /// </summary>
        [DataMember]
        public string ValidationScript { get; set; }

        /// <summary>
        /// Is unique collection?
        /// </summary>
        [DataMember]
        public bool IsUniqueCollection { get; set; }

        /// <summary>
        /// Unique key
        /// </summary>
        [DataMember]
        public string UniqueCollectionKey { get; set; }

        /// <summary>
        /// Order of property
        /// </summary>
        [DataMember]
        public int PropertyOrder { get; set; }

        /// <summary>
        /// Delegates to the typed constructor with NSettingType.Default, so both forms start from
        /// the same defaults.
        /// </summary>
        public NSettingAttribute()
            : this(NSettingType.Default)
        {
        }

        public NSettingAttribute(NSettingType type)
        {
            this.Type = type;

            // Defaults: visible, editable, serialized, empty default value, range 0..0, no custom
            // form, script or unique key, order 0; Required, Description, DisplayName and
            // SerializeName keep false or null. Named arguments in an attribute usage are applied
            // after this constructor, so they override these values.
            this.Visible = true;
            this.Readonly = false;
            this.Category = "Ayarlar";
            this.Serialize = true;
            this.DefaultValue = string.Empty;
            this.MinValue = 0;
            this.MaxValue = 0;
            this.CustomFormAssemblyQualifiedName = null;
            this.ValidationScript = null;
            this.IsUniqueCollection = false;
            this.UniqueCollectionKey = null;
            this.PropertyOrder = 0;
        }

        /// <summary>
        /// Returns this same instance after changing it, so calls can be chained. Types are
        /// compared exactly, so a subclass of a per-aspect attribute matches no branch, and any
        /// other attribute is skipped, this NSettingAttribute among them. Each match overwrites its
        /// field, so when two attributes feed one field the later one in the list wins.
        /// </summary>
        public NSettingAttribute MergeAttributes(IEnumerable<Attribute> attributes)
        {
            if (attributes.NotAssigned()) return this;

            // Category, Description and DisplayName are taken only from attributes whose
            // LanguageType is not assigned; language-specific ones fall through every branch and
            // change nothing.
            foreach (var attribute in attributes)
            {
                // Language Settings
                if (attribute.GetType() == typeof(NSettingsCategoryAttribute)
                    && ((NSettingsCategoryAttribute)attribute).LanguageType.NotAssigned())
                    this.Category = ((NSettingsCategoryAttribute)attribute).Category;
                else if (attribute.GetType() == typeof(NSettingsCustomFormAttribute))
                    this.CustomFormAssemblyQualifiedName = ((NSettingsCustomFormAttribute)attribute).AssemblyQualifiedName;
                else if (attribute.GetType() == typeof(NSettingsDefaultValueAttribute))
                    this.DefaultValue = ((NSettingsDefaultValueAttribute)attribute).DefaultValue;
                else if (attribute.GetType() == typeof(NSettingsDescriptionAttribute)
                        && ((NSettingsDescriptionAttribute)attribute).LanguageType.NotAssigned())
                    this.Description = ((NSettingsDescriptionAttribute)attribute).Description;
                else if (attribute.GetType() == typeof(NSettingsDisplayNameAttribute)
                        && ((NSettingsDisplayNameAttribute)attribute).LanguageType.NotAssigned())
                    this.DisplayName = ((NSettingsDisplayNameAttribute)attribute).DisplayName;
                else if (attribute.GetType() == typeof(NSettingsMaxValueAttribute))
                    this.MaxValue = ((NSettingsMaxValueAttribute)attribute).MaxValue;
                else if (attribute.GetType() == typeof(NSettingsMinValueAttribute))
                    this.MinValue = ((NSettingsMinValueAttribute)attribute).MinValue;
                else if (attribute.GetType() == typeof(NSettingsUniqueCollectionValueAttribute))
                {
                    this.UniqueCollectionKey = ((NSettingsUniqueCollectionValueAttribute)attribute).Key;
                    this.IsUniqueCollection = true;
                }
                else if (attribute.GetType() == typeof(NSettingsReadonlyAttribute))
                    this.Readonly = ((NSettingsReadonlyAttribute)attribute).Readonly;
                else if (attribute.GetType() == typeof(NSettingsRequiredAttribute))
                    this.Required = ((NSettingsRequiredAttribute)attribute).Require;
                else if (attribute.GetType() == typeof(NSettingsValidationAttribute))
                    this.ValidationScript = ((NSettingsValidationAttribute)attribute).Script;
                else if (attribute.GetType() == typeof(NSettingsVisibilityAttribute))
                    this.Visible = ((NSettingsVisibilityAttribute)attribute).Visible;
                else if (attribute.GetType() == typeof(NSettingsPropertyOrderAttribute))
                    this.PropertyOrder = ((NSettingsPropertyOrderAttribute)attribute).Order;
            }

            return this;
        }

        /// <summary>
        /// attributes must not be null here, because LINQ Where runs on it before MergeAttributes
        /// checks it.
        /// </summary>
        public static NSettingAttribute GetSettingsAttribute(IEnumerable<Attribute> attributes)
        {
            // Only an attribute of exactly NSettingAttribute's type is taken, the first one found.
            var result = (NSettingAttribute)attributes
                .Where(a => a.GetType() == typeof(NSettingAttribute))
                .FirstOrDefault();
            // Without one, a default NSettingAttribute is created, so a property with only
            // per-aspect attributes still gets a full description.
            if (result.NotAssigned()) result = new NSettingAttribute(NSettingType.Default);
            return result.MergeAttributes(attributes);
        }
    }
}
