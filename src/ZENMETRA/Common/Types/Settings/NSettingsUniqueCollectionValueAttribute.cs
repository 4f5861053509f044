/*
 * Marks a collection property for unique values, with an optional key text, at most one per
 * property.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsUniqueCollectionValue", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsUniqueCollectionValueAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public string Key { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// With an empty argument list C# picks this overload over the one with an optional
        /// parameter; either way Key ends up null.
        /// </summary>
        public NSettingsUniqueCollectionValueAttribute() { }

        public NSettingsUniqueCollectionValueAttribute(string key = null) {
            this.Key = key;
        }

        #endregion
    }
}
