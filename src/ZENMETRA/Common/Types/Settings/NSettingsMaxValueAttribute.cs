/*
 * Attaches an upper bound, as a double, to a property, at most one per property; no code here
 * enforces it.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsMaxValue", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsMaxValueAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public double MaxValue { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// The parameterless form leaves MaxValue at 0, the default for double.
        /// </summary>
        public NSettingsMaxValueAttribute() { }

        public NSettingsMaxValueAttribute(double maxValue) {
            this.MaxValue = maxValue;
        }

        #endregion
    }
}
