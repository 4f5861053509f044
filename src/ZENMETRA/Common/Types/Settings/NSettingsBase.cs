/*
 * Abstract root that NSettingsMetadata.GetSettingMetadata requires of every settings class; it
 * contributes one serialized, localized TraceSettings group.
 */
using ZENMETRA.Common.Types.Trace;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZENMETRA.Common.Types.Settings
{
    [Serializable]
    [DataContract(Name = "NSettingsBase", Namespace = "http://www.vendor.example/ZENMETRA/")]
    public abstract class NSettingsBase
    {
        /// <summary>
        /// Trace ayarları
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Uygulama İzleme Ayarları", SerializeName = "TraceSettings", DisplayName = "İzleme Ayarları")]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("TraceSettings")]
        [NSettingsDescriptionResource("TraceSettingsDesc")]
        public virtual NTraceSettings TraceSettings { get; set; }


        public NSettingsBase()
        {
            // The initializer runs after NTraceSettings' own constructor, so these values win:
            // EnableEventLog, true there, ends up false here.
            this.TraceSettings = new NTraceSettings
            {
                EnableConsoleLog = false,
                EnableEventLog = false,
                EnableFileLog = false,
                TraceLevel = NTraceLevel.Error
            };
        }
    }
}
