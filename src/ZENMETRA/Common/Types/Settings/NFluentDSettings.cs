/*
 * Holds the connection and socket options for sending to a FluentD endpoint as a plain settings
 * object. The constructor fills in the defaults. Every property is a DataMember that carries
 * NSetting metadata (serialize name, display name, description, default value text) plus resource
 * keys for its localized category, display name and description. SettingsBaseClassTypeDTOGenerator
 * reads those resource attributes by reflection. It treats the TimeSpan values as structs, so it
 * classifies them as Primitive and does not walk into them.
 */
#region Using Directives

using ZENMETRA.Common.Types.Settings;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace ZENMETRA.Common.Types.Settings {
    /// <summary>
    /// The data contract name is NTraceSettings rather than the class name, so data contract
    /// serialization writes and expects that name; the class-level resource keys sit alongside
    /// fixed display texts.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NTraceSettings", Namespace = "http://www.vendor.example/ZENMETRA/")]
    [DisplayName("FluentD Ayarları")]
    [Category("Genel")]
    [NSettingsCategoryResource("General")]
    [NSettingsDisplayNameResource("FluentDSettings")]
    public class NFluentDSettings {
        #region Ctor & Dtor

        /// <summary>
        /// Each default assigned here matches the DefaultValue text on the property's NSetting
        /// attribute, e.g. Port 24224 against "24224" and LingerTime of one second against
        /// "00:00:01"; changing one without the other makes them disagree.
        /// </summary>
        public NFluentDSettings() {
            this.Host = "localhost";
            this.LingerEnabled = true;
            this.LingerTime = new TimeSpan(0, 0, 1);
            this.MaxSendQueue = 500;
            this.NoDelay = false;
            this.Port = 24224;
            this.SendBufferSize = 8192;
            this.SendTimeout = new TimeSpan(0, 0, 1);
            // Tag declares no DefaultValue, so only the constructor keeps it an empty string
            // instead of null.
            this.Tag = string.Empty;
        }

        #endregion

        #region Public Properties

        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "FluentD Sunucu Adresi",
            SerializeName = "ntrace.FluentDSettings.Host", DisplayName = "Host", DefaultValue = "localhost")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("Host")]
        [NSettingsDescriptionResource("HostDesc")]
        public string Host { get; set; }

        /// <summary>
        /// Port is a short, so it holds at most 32767; the default 24224 fits, but larger port
        /// numbers cannot be stored.
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "FluentD Sunucu Portu",
            SerializeName = "ntrace.FluentDSettings.Port", DisplayName = "Port", DefaultValue = "24224")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("Port")]
        [NSettingsDescriptionResource("PortDesc")]
        public short Port { get; set; }

        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "FluentD Kaynak Adı",
            SerializeName = "ntrace.FluentDSettings.Tag", DisplayName = "Tag")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("Tag")]
        [NSettingsDescriptionResource("TagDesc")]
        public string Tag { get; set; }

        /// <summary>
        /// Also a short, so the buffer size in bytes tops out at 32767 and cannot reach 32768, four
        /// times the 8192 default.
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "Gönderim Buffer Boyutu (byte)",
            SerializeName = "ntrace.FluentDSettings.SendBufferSize", DisplayName = "SendBufferSize", DefaultValue = "8192")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("SendBufferSize")]
        [NSettingsDescriptionResource("SendBufferSizeDesc")]
        public short SendBufferSize { get; set; }


        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "Gönderim Zaman Aşımı Süresi",
            SerializeName = "ntrace.FluentDSettings.SendTimeout", DisplayName = "SendTimeout", DefaultValue = "00:00:01")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("SendTimeout")]
        [NSettingsDescriptionResource("SendTimeoutDesc")]
        public TimeSpan SendTimeout { get; set; }


        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "Maksimum Gönderim Kuyruk Boyutu",
            SerializeName = "ntrace.FluentDSettings.MaxSendQueue", DisplayName = "MaxSendQueue", DefaultValue = "500")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("MaxSendQueue")]
        [NSettingsDescriptionResource("MaxSendQueueDesc")]
        public int MaxSendQueue { get; set; }

        /// <summary>
        /// Stored as a TimeSpan next to the LingerEnabled flag below; its one-second default comes
        /// from the constructor.
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "Soket Bekleme Süresi",
            SerializeName = "ntrace.FluentDSettings.LingerTime", DisplayName = "LingerTime", DefaultValue = "00:00:01")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("LingerTime")]
        [NSettingsDescriptionResource("LingerTimeDesc")]
        public TimeSpan LingerTime { get; set; }


        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "Soket Paket Boyut Bekleme",
            SerializeName = "ntrace.FluentDSettings.NoDelay", DisplayName = "NoDelay", DefaultValue = "false")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("NoDelay")]
        [NSettingsDescriptionResource("NoDelayDesc")]
        public bool NoDelay { get; set; }

        [DataMember]
        [NSetting(NSettingType.Default, Category = "Genel", Description = "Soket Bekleme Aktif/Pasif",
            SerializeName = "ntrace.FluentDSettings.LingerEnabled", DisplayName = "LingerEnabled", DefaultValue = "true")]
        [NSettingsCategoryResource("General")]
        [NSettingsDisplayNameResource("LingerEnabled")]
        [NSettingsDescriptionResource("LingerEnabledDesc")]
        public bool LingerEnabled { get; set; }

        #endregion
    }
}
