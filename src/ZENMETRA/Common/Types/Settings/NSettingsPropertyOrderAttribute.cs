/*
 * Attaches an integer position to a property, at most one per property; nothing in this code sorts
 * by it.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsPropertyOrderAttribute", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsPropertyOrderAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public int Order { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Chains to order 0, so a bare attribute has the same position as an unset int.
        /// </summary>
        public NSettingsPropertyOrderAttribute() : this(0) { }

        public NSettingsPropertyOrderAttribute(int order) {
            this.Order = order;
        }

        #endregion
    }
}
