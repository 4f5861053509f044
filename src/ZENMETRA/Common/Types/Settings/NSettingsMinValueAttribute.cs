/*
 * Attaches a lower bound, as a double, to a property, at most one per property; no code here
 * enforces it.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsMinValue", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsMinValueAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public double MinValue { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// The parameterless form leaves MinValue at 0, the default for double.
        /// </summary>
        public NSettingsMinValueAttribute() { }

        public NSettingsMinValueAttribute(double minValue) {
            this.MinValue = minValue;
        }

        #endregion
    }
}
