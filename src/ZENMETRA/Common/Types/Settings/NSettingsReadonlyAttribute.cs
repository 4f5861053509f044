/*
 * Flags a property as read-only through a boolean, at most one per property.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings
{
    [Serializable]
    [DataContract(Name = "NSettingsReadonly", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsReadonlyAttribute : Attribute
    {
        #region Public Properties

        [DataMember]
        public bool Readonly { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Chains to false, so applying the bare attribute does not make a property read-only; only
        /// passing true does.
        /// </summary>
        public NSettingsReadonlyAttribute() : this(false) { }

        public NSettingsReadonlyAttribute(bool isreadonly)
        {
            this.Readonly = isreadonly;
        }

        #endregion
    }
}
