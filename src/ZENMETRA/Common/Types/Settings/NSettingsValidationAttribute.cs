/*
 * Attaches a script text to a property, at most one per property; nothing here parses or runs it.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsValidation", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NSettingsValidationAttribute : Attribute {
        #region Public Properties

        [DataMember]
        public string Script { get; set; }

        #endregion

        #region Ctor & Dtor

        /// <summary>
        /// Parameterless use stores an empty script instead of null.
        /// </summary>
        public NSettingsValidationAttribute() : this(string.Empty) { }

        public NSettingsValidationAttribute(string script) {
            this.Script = script;
        }

        #endregion
    }
}
