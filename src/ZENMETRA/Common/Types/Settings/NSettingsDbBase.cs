/*
 * Abstract settings base that adds, on top of NSettingsBase, a ConnectionString setting typed
 * NSettingType.ConnectionString and empty by default.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    [Serializable]
    [DataContract(Name = "NSettingsDbBase", Namespace = "http://www.vendor.example/ZENMETRA/")]
    public abstract class NSettingsDbBase : NSettingsBase {

        #region Ctor & Dtor

        public NSettingsDbBase() {
            this.ConnectionString = string.Empty;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The description resource key is ConnectionString, not the ConnectionStringDesc fallback
        /// the generator would build, and it is looked up in the declaring type's assembly, which
        /// is this class's unless a subclass overrides the property.
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.ConnectionString, Category = "Veritabanı", Description = "Veritabanı bağlantı bilgisi",
            DisplayName = "Bağlantı adresi")]
        [NSettingsCategoryResource("Database")]
        [NSettingsDisplayNameResource("ConnectionString")]
        [NSettingsDescriptionResource("ConnectionString")]

        public virtual string ConnectionString { get; set; }

        #endregion
    }
}
