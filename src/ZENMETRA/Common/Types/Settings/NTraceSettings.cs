/*
 * Holds the trace options of a settings object: level, console, file, event-log and FluentD
 * switches, file path and file limits, and event-log names. Each property carries an
 * NSettingAttribute with its own ntrace. serialize key, which NSettingsMetadata uses as the
 * dictionary key when it loads this type. Each also carries resource keys that
 * NSettingsObjectConverter uses for localized category, name and description. PropertyOrder
 * numbers the properties from 1 (console log) to 12 (trace level). The constructor fills working
 * defaults, and NSettingsBase replaces some of them for the group it creates.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using ZENMETRA.Common.Types.Trace;

namespace ZENMETRA.Common.Types.Settings
{
    /// <summary>
    /// Plain class not derived from NSettingsBase, so its metadata comes through
    /// NSettingsMetadata.GetGroupMetadata; GetSettingMetadata would throw for it.
    /// </summary>
    [Serializable]
    [DataContract(Name = "NTraceSettings", Namespace = "http://www.vendor.example/ZENMETRA/")]
    public class NTraceSettings
    {
        /// <summary>
        /// Trace state hangi seviyede gönderilecek?
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "İzleme detayının ne seviyede yapılacağını belirtir.", SerializeName = "ntrace.level", DisplayName = "İzleme Detayı", PropertyOrder = 12)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("TraceLevel")]
        [NSettingsDescriptionResource("TraceLevelDesc")]
        public NTraceLevel TraceLevel
        {
            // TraceLevel starts at Error in the constructor and is listed last, with order 12.
            get;
            set;
        }

        /// <summary>
        /// Otomatik temizleme
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Otomatik Temizleme", SerializeName = "ntrace.autoflush", DisplayName = "Otomatik Temizleme", DefaultValue = "true", PropertyOrder = 6)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("AutoFlush")]
        [NSettingsDescriptionResource("AutoFlushDesc")]
        public bool AutoFlush
        {
            // AutoFlush: its DefaultValue text "true" agrees with the value the constructor sets.
            get;
            set;
        }

        /// <summary>
        /// Konsoldan İzleme Aktif
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Konsol izlemeyi aktif/pasif hale getirir.", SerializeName = "ntrace.enableconsolelog", DisplayName = "Konsoldan İzleme", PropertyOrder = 1)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("EnableConsoleLog")]
        [NSettingsDescriptionResource("EnableConsoleLogDesc")]
        public bool EnableConsoleLog
        {
            // EnableConsoleLog, like EnableFileLog and EnableFluentDLog, is not set by the
            // constructor and so starts false.
            get;
            set;
        }

        /// <summary>
        /// Dosyadan izleme aktif/pasif
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Dosya izlemeyi aktif/pasif hale getirir.", SerializeName = "ntrace.enablefilelog", DisplayName = "Dosyadan İzleme", PropertyOrder = 2)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("EnableFileLog")]
        [NSettingsDescriptionResource("EnableFileLogDesc")]
        public bool EnableFileLog
        {
            get;
            set;
        }

        /// <summary>
        /// FluentD'den İzleme Aktif
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "FluentD izlemeyi aktif/pasif hale getirir.", SerializeName = "ntrace.enablefluentdlog", DisplayName = "FluentD İzleme", PropertyOrder = 10)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("EnableFluentDLog")]
        [NSettingsDescriptionResource("EnableFluentDLogDesc")]
        public bool EnableFluentDLog { get; set; }

        /// <summary>
        /// FluentD Ayarları
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "FluentD Ayarları", SerializeName = "ntrace.FluentDSettings", DisplayName = "FluentD Ayarları", PropertyOrder = 11)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("FluentDSettings")]
        [NSettingsDescriptionResource("FluentDSettingsDesc")]
        [TypeConverter(typeof(NSettingsObjectConverter))]
        public NFluentDSettings FluentDSettings { get; set; }

        /// <summary>
        /// Written only by the FileLogPath setter; null until the constructor's first assignment.
        /// </summary>
        private string _fileLogPath;
        /// <summary>
        /// Dosyadan izleme detayının nereye (hangi path) ye kaydedileceğini belirtir.
        /// </summary>
        [DataMember]
        [NSetting(
            NSettingType.Default,
            Category = "İzleme",
            Description = "Log dosya yolu. Dosya yolu girilmiş olmalıdır. Örneğin : 'Log/log'. Eğer boş değer girilirse varsayılan olarak 'Log_ ile başlayacak şekilde değer atılır.'",
            SerializeName = "ntrace.logfilepath",
            DisplayName = "Dosya Yolu",
            ValidationScript = "if (String.IsNullOrWhiteSpace(TraceSettings.FileLogPath)) throw new Exception(\"Log dosya yolu boş olamaz. Örnek: 'Log/log' şeklinde girebilirsiniz.\");",
            PropertyOrder = 3)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("FileLogPath")]
        [NSettingsDescriptionResource("FileLogPathDesc")]
        public string FileLogPath
        {
            get
            {
                return _fileLogPath;
            }
            // A blank value never replaces a stored path, and a blank result falls back to
            // Log/log. Examples: setting Logs/app stores it; setting an empty string after the
            // constructor keeps Log\Log; setting spaces while the field is still null stores
            // Log/log. After any setter call the getter returns a non-blank path.
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _fileLogPath = value;
                }

                // Checked after the assignment, so a null field is replaced even when the incoming
                // value was blank.
                if (string.IsNullOrWhiteSpace(_fileLogPath))
                {
                    _fileLogPath = "Log/log";
                }
            }
        }

        /// <summary>
        /// Dosya İzlemesi İçin Maks Dosya Boyutu
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Maksimum dosya boyutu", SerializeName = "ntrace.filemaxsize", DisplayName = "Maks. Dosya Boyutu", DefaultValue = "10", PropertyOrder = 4)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("FileMaxSize")]
        [NSettingsDescriptionResource("FileMaxSizeDesc")]
        public int FileMaxSize
        {
            // FileMaxSize and FileMaxCount both start at 10, the same as their DefaultValue texts;
            // MinValue and MaxValue are left at 0, so no range comes from the attribute.
            get;
            set;
        }

        /// <summary>
        /// Dosya İzlemesi İçin Maks dosya sayısı
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Maksimum dosya sayısı", SerializeName = "ntrace.filemaxcount", DisplayName = "Maks. Dosya Sayısı", DefaultValue = "10", PropertyOrder = 5)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("FileMaxCount")]
        [NSettingsDescriptionResource("FileMaxCountDesc")]
        public int FileMaxCount
        {
            get;
            set;
        }

        /// <summary>
        /// Olay Görüntüleyiciden izleme aktif
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Olay görüntüleyici izlemeyi aktif/pasif hale getirir.", SerializeName = "ntrace.enableeventlog", DisplayName = "Olay Görüntüleyiciden İzleme", PropertyOrder = 7)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("EnableEventLog")]
        [NSettingsDescriptionResource("EnableEventLogDesc")]
        public bool EnableEventLog
        {
            // EnableEventLog is true after this constructor, but NSettingsBase sets it to false
            // for the group it creates.
            get;
            set;
        }

        /// <summary>
        /// Olay Görüntüleyiciden Uygulama Adı
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Olay Görüntüleyici Uygulama Adı", SerializeName = "ntrace.eventlogappname", DisplayName = "Olay Görüntüleyiciden Uygulama Adı", PropertyOrder = 8)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("EventLogApplicationName")]
        [NSettingsDescriptionResource("EventLogApplicationNameDesc")]
        public string EventLogApplicationName
        {
            // EventLogApplicationName is fixed text from the constructor, while the source name
            // beside it comes from the entry assembly.
            get;
            set;
        }

        /// <summary>
        /// Olay Görüntüleyiciden Kaynak Adı
        /// </summary>
        [DataMember]
        [NSetting(NSettingType.Default, Category = "İzleme", Description = "Olay Görüntüleyici Kaynak Adı", SerializeName = "ntrace.eventlogsourcename", DisplayName = "Olay Görüntüleyiciden Kaynak Adı", PropertyOrder = 9)]
        [NSettingsCategoryResource("Trace")]
        [NSettingsDisplayNameResource("EventLogSourceName")]
        [NSettingsDescriptionResource("EventLogSourceNameDesc")]
        public string EventLogSourceName
        {
            get;
            set;
        }

        /// <summary>
        /// Assignments go through the setters, so FileLogPath's blank-value rules already apply
        /// here.
        /// </summary>
        public NTraceSettings()
        {
            // NSettingsBase sets this same Error level again for its group.
            this.TraceLevel = NTraceLevel.Error;
            this.FileLogPath = "Log\\Log";
            this.AutoFlush = true;
            this.FileMaxSize = 10;
            this.FileMaxCount = 10;
            this.EnableEventLog = true;
            this.EventLogApplicationName = "Sample Vendor";
            // GetEntryAssembly returns null when there is no managed entry point, for instance
            // when hosted from unmanaged code; the fixed name is used then.
            this.EventLogSourceName = Assembly.GetEntryAssembly() == null ? "Default Source Name" :
                                                                            Assembly.GetEntryAssembly().GetName().Name;
            // Created here, so a new instance has a nested FluentD group; NSettingsObjectConverter
            // on that property lets a property grid expand it.
            this.FluentDSettings = new NFluentDSettings();
        }
    }
}
