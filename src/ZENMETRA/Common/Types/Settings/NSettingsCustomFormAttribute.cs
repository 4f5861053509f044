/*
 * Marks a property with an assembly-qualified type name kept as plain text; no code here loads or
 * checks that type, and AllowMultiple false permits one per property.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsCustomForm", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsCustomFormAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public string AssemblyQualifiedName { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Parameterless use stores an empty name rather than null.
        /// </summary>
        public NSettingsCustomFormAttribute() : this(string.Empty) { }

        public NSettingsCustomFormAttribute(string assemblyQualifiedName) {
            this.AssemblyQualifiedName = assemblyQualifiedName;
        }

        #endregion
    }
}
