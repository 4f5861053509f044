/*
 * Attaches a default value, as text, to a property, at most one per property.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsDefaultValue", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsDefaultValueAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public string DefaultValue { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Unlike most attributes here, this constructor does not chain, so DefaultValue stays null
        /// rather than becoming empty.
        /// </summary>
        public NSettingsDefaultValueAttribute() { }

        public NSettingsDefaultValueAttribute(string defaultValue) {
            this.DefaultValue = defaultValue;
        }

        #endregion
    }
}
