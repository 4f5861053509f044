/*
 * Flags a property as required through the Require boolean, at most one per property.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsRequired", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsRequiredAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public bool Require { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Chains to false, so the bare attribute leaves the property optional; only the bool
        /// constructor with true marks it required.
        /// </summary>
        public NSettingsRequiredAttribute() : this(false) { }

        public NSettingsRequiredAttribute(bool require) {
            this.Require = require;
        }

        #endregion
    }
}
