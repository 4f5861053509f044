/*
 * Sets whether a property is shown, through a boolean, at most one per property.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsVisibility", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsVisibilityAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public bool Visible { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Defaults to true, the opposite of the read-only and required flags, so only an explicit
        /// false hides the property.
        /// </summary>
        public NSettingsVisibilityAttribute() : this(true) { }

        public NSettingsVisibilityAttribute(bool visible) {
            this.Visible = visible;
        }

        #endregion
    }
}
