/*
 * Exercises the settings layer end to end on the sample types declared here. MySettings, with a
 * nested DbGroup and the TraceSettings it inherits, is written to an app.config file and read
 * back. The tests also read app settings with fallbacks, turn the class tree into an editor DTO
 * and into XML, and check the property-grid descriptors of settings objects. Each test builds its
 * own objects, so they share state only through the static resource pool, which the localization
 * tests initialize again before use. Limits covers change detection and update through
 * NSettingsUpdatable.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Xunit;
using ZENMETRA.Common.Localization;
using ZENMETRA.Common.Localization.ResourcePool;
using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Settings;

namespace ZENMETRA.Common.Tests
{
    /// <summary>
    /// Underlying values are 0, 1 and 2 in declaration order; the DTO test expects exactly these
    /// name:value pairs.
    /// </summary>
    public enum Mode { Off, Fast, Safe }

    /// <summary>
    /// Nested group used as a property of MySettings; it derives from NSettingsBase like its
    /// parent, so it also carries a TraceSettings property, which the property-grid test expects to
    /// see.
    /// </summary>
    public class DbGroup : NSettingsBase
    {
        [NSetting(SerializeName = "db.server")]
        public string Server { get; set; }

        /// <summary>
        /// Marked read-only, given a default of "30" and an English display name only; the DTO test
        /// checks each of these, and the property grid must report it as read-only.
        /// </summary>
        [NSetting(SerializeName = "db.timeout", Readonly = true)]
        [NSettingsDefaultValue("30")]
        [NSettingsDisplayName(LanguageTypeEnum.English, "Timeout (s)")]
        public int Timeout { get; set; }
    }

    /// <summary>
    /// Covers the value kinds the serializer and DTO generator must handle: int, enum, DateTime,
    /// nullable int and a nested settings group, plus TraceSettings from the base class.
    /// </summary>
    public class MySettings : NSettingsBase
    {
        [NSetting(SerializeName = "port")]
        public int Port { get; set; }

        [NSetting(SerializeName = "mode")]
        public Mode Mode { get; set; }

        [NSetting(SerializeName = "since")]
        public DateTime Since { get; set; }

        [NSetting(SerializeName = "retries")]
        public int? Retries { get; set; }

        [NSetting(SerializeName = "db")]
        public DbGroup Db { get; set; }
    }

    /// <summary>
    /// Has no NSetting attributes; it is used only for the change-detection and update calls of
    /// NSettingsUpdatable.
    /// </summary>
    public class Limits : NSettingsUpdatable<Limits>
    {
        public int Max { get; set; }
        public bool On { get; set; }
        public string Label { get; set; }
    }

    /// <summary>
    /// Shape that GenerateDTO fills: beside the base-typed members it exposes UnderlyingType and
    /// PropertyTypes typed as SettingsDTO, which the tests walk to reach nested members such as
    /// Db.Timeout.
    /// </summary>
    public class SettingsDTO : ISettingsClassTypeDTO<SettingsDTO>
    {
        public string AssemblyTitle { get; set; }
        public string AssemblyName { get; set; }
        public string TypeName { get; set; }
        public ISettingsClassTypeDTOBase UnderlyingTypeBase { get; set; }
        public SettingsClassPropertyTypes ClassType { get; set; }
        public NSettingAttribute Attribute { get; set; }
        public string MemberName { get; set; }
        public System.Collections.Generic.List<EnumNameValueDTO> EnumValues { get; set; }
        public System.Collections.Generic.List<ISettingsClassTypeDTOBase> PropertyTypesBase { get; set; }
        public string Version { get; set; }
        public NSettingsDisplayNameAttribute[] LocalizedDisplayNameAttribute { get; set; }
        public NSettingsCategoryAttribute[] LocalizedCategoryAttribute { get; set; }
        public NSettingsDescriptionAttribute[] LocalizedDescriptionAttribute { get; set; }
        public SettingsDTO UnderlyingType { get; set; }
        public System.Collections.Generic.List<SettingsDTO> PropertyTypes { get; set; }
    }

    public class SettingsTests
    {
        [Fact]
        public void SaveAndLoadGivesEveryValueBack()
        {
            // NewFolder creates only the unique folder, not "conf", so the file can be read back
            // below only if Serialize creates the missing directory.
            var file = Path.Combine(TraceHelper.NewFolder(), "conf", "app.config");
            var saved = new MySettings
            {
                Port = 5,
                Mode = Mode.Safe,
                Since = new DateTime(2024, 3, 25, 14, 30, 0),
                Retries = 3,
                Db = new DbGroup { Server = "db1", Timeout = 30 }
            };
            // TraceSettings is inherited from NSettingsBase; setting a level, booleans, a path and
            // a TimeSpan on it checks that the serializer also walks that group and its
            // FluentDSettings child.
            saved.TraceSettings.TraceLevel = NTraceLevel.Verbose;
            saved.TraceSettings.EnableFileLog = true;
            saved.TraceSettings.FileLogPath = "logs/zen";
            saved.TraceSettings.FluentDSettings.Host = "fluent.local";
            saved.TraceSettings.FluentDSettings.SendTimeout = TimeSpan.FromSeconds(5);
            saved.TraceSettings.FluentDSettings.NoDelay = true;

            var serializer = new NAppConfigSettingSerializer(typeof(MySettings), file);
            serializer.Serialize(saved);
            var text = File.ReadAllText(file);
            // Deserialize takes no object; it builds a new MySettings from the file given to the
            // constructor, so every assertion below compares values that went through the file.
            var loaded = (MySettings)serializer.Deserialize();

            // Trace settings are stored under the "ntrace." prefix, the level is written by name,
            // and a nested group adds its property name as a further key segment.
            Assert.Contains("key=\"ntrace.level\" value=\"Verbose\"", text);
            Assert.Contains("key=\"ntrace.FluentDSettings.Host\" value=\"fluent.local\"", text);
            Assert.Equal(5, loaded.Port);
            Assert.Equal(Mode.Safe, loaded.Mode);
            // The saved DateTime carries a time of day, so this checks that the text format keeps
            // hours and minutes and not only the day.
            Assert.Equal(saved.Since, loaded.Since);
            // Retries is an int?; loading 3 rather than null shows that nullable values are
            // written and parsed.
            Assert.Equal(3, loaded.Retries);
            Assert.Equal("db1", loaded.Db.Server);
            Assert.Equal(30, loaded.Db.Timeout);
            Assert.Equal(NTraceLevel.Verbose, loaded.TraceSettings.TraceLevel);
            Assert.True(loaded.TraceSettings.EnableFileLog);
            Assert.Equal("logs/zen", loaded.TraceSettings.FileLogPath);
            Assert.Equal("fluent.local", loaded.TraceSettings.FluentDSettings.Host);
            Assert.Equal(TimeSpan.FromSeconds(5), loaded.TraceSettings.FluentDSettings.SendTimeout);
            Assert.True(loaded.TraceSettings.FluentDSettings.NoDelay);
        }

        [Fact]
        public void AppSettingsWithDefaults()
        {
            // Both "sample.missing" and "sample.empty" are expected to give the fallback, while
            // "sample.port" is parsed to 8080 by the generic overload.
            Assert.Equal("zen", NAppSettings.ReadSetting("sample.name"));
            Assert.Equal("fallback", NAppSettings.ReadSetting("sample.missing", "fallback"));
            Assert.Equal("fallback", NAppSettings.ReadSetting("sample.empty", "fallback"));
            Assert.Equal(8080, NAppSettings.ReadSetting<int>("sample.port", 1));
            // The int default makes the generic overload infer int, so a missing key returns 7.
            Assert.Equal(7, NAppSettings.ReadSetting("sample.missing", 7));
        }

        [Fact]
        public void EditorDescriptionOfASettingsClass()
        {
            // The pool is static and shared; each test that reads localized texts first
            // initializes it with a fresh provider, so results do not depend on what an earlier
            // test left there.
            NLanguageResourcePoolManager.Initialize(new TestPoolProvider());

            // Built from the type alone; no instance is needed.
            var dto = typeof(MySettings).GenerateDTO<SettingsDTO>();

            Assert.Equal(SettingsClassPropertyTypes.Class, dto.ClassType);
            var mode = dto.PropertyTypes.Single(p => p.MemberName == "Mode");
            Assert.Equal(SettingsClassPropertyTypes.Enum, mode.ClassType);
            // Enum members come back in declaration order with their numeric values.
            Assert.Equal(new[] { "Off:0", "Fast:1", "Safe:2" }, mode.EnumValues.Select(v => v.Name + ":" + v.Value));
            // Retries is classified as Nullable rather than as its underlying int.
            Assert.Equal(SettingsClassPropertyTypes.Nullable, dto.PropertyTypes.Single(p => p.MemberName == "Retries").ClassType);

            var timeout = dto.PropertyTypes.Single(p => p.MemberName == "Db").PropertyTypes.Single(p => p.MemberName == "Timeout");
            Assert.Equal("30", timeout.Attribute.DefaultValue);
            Assert.Equal("db.timeout", timeout.Attribute.SerializeName);
            Assert.Equal("Timeout (s)", timeout.LocalizedDisplayNameAttribute.Single(a => a.LanguageType == LanguageTypeEnum.English).DisplayName);
            // Timeout declares only an English display name, so the Turkish entry is expected to
            // hold the "[?]" marker.
            Assert.Equal("[?]", timeout.LocalizedDisplayNameAttribute.Single(a => a.LanguageType == LanguageTypeEnum.Turkish).DisplayName);

            // TraceSettings appears as a member of MySettings through the base class; its texts
            // are checked for Turkish, English and Russian, none of which MySettings declares
            // itself.
            var level = dto.PropertyTypes.Single(p => p.MemberName == "TraceSettings").PropertyTypes.Single(p => p.MemberName == "TraceLevel");
            Assert.Equal("Trace Level", level.LocalizedDisplayNameAttribute.Single(a => a.LanguageType == LanguageTypeEnum.Turkish).DisplayName);
            Assert.Equal("Trace", level.LocalizedCategoryAttribute.Single(a => a.LanguageType == LanguageTypeEnum.English).Category);
            Assert.StartsWith("Kafkaya mesaj", level.LocalizedDescriptionAttribute.Single(a => a.LanguageType == LanguageTypeEnum.Russian).Description);
        }

        [Fact]
        public void XmlOfASettingsObject()
        {
            // Only Port and Mode are set; the other properties keep their defaults.
            var xml = new MySettings { Port = 9, Mode = Mode.Fast }.GenerateXML();

            // The root element is named after the class, properties follow as elements in
            // declaration order, and the enum is written by name.
            Assert.StartsWith("<MySettings>", xml);
            Assert.Contains("<Port>9</Port><Mode>Fast</Mode>", xml);
        }

        [Fact]
        public void PropertyGridShowsTranslatedLabelsOfFluentDSettings()
        {
            NLanguageResourcePoolManager.Initialize(new TestPoolProvider());
            var trace = new NTraceSettings();

            // TypeDescriptor gives the FluentDSettings property of NTraceSettings an
            // NSettingsObjectConverter, whose GetProperties lists the nested object's nine members
            // for a property grid.
            var converter = TypeDescriptor.GetProperties(trace)["FluentDSettings"].Converter;
            var properties = converter.GetProperties(null, trace.FluentDSettings);

            Assert.IsType<NSettingsObjectConverter>(converter);
            Assert.Equal(9, properties.Count);
            var queue = properties["MaxSendQueue"];
            // Category, display name and description are the texts the grid shows; the value 500
            // is read through the descriptor from the live object.
            Assert.Equal("General", queue.Category);
            Assert.Equal("MaxSendQueue", queue.DisplayName);
            Assert.Equal("Messageların gönderilmek için beklediği maksimum kuyruk sayısı", queue.Description);
            Assert.Equal(500, queue.GetValue(trace.FluentDSettings));
        }

        [Fact]
        public void PropertyGridKeepsOnlySettingProperties()
        {
            NLanguageResourcePoolManager.Initialize(new TestPoolProvider());
            var db = new DbGroup();

            // Called directly with no context and no attribute filter.
            var properties = new NSettingsObjectConverter().GetProperties(null, db, null);

            // Server and Timeout are the NSetting members and TraceSettings comes from
            // NSettingsBase; sorting makes the check independent of descriptor order.
            Assert.Equal(new[] { "Server", "Timeout", "TraceSettings" }, properties.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
            // The Readonly flag on the NSetting attribute becomes the descriptor's IsReadOnly.
            Assert.True(properties["Timeout"].IsReadOnly);
        }

        [Fact]
        public void UpdateAndChangeDetection()
        {
            var current = new Limits { Max = 10, On = true };
            var changed = new Limits { Max = 20, On = true };

            // For Max 10, On true and a null Label the expected code is "10#True##".
            Assert.Equal("10#True##", current.GetValidationCode(current));
            // ChangeProp reports true while the values differ; after Update copies Max across it
            // reports false for the same object.
            Assert.True(current.ChangeProp(changed));
            current.Update(changed);
            Assert.Equal(20, current.Max);
            Assert.False(current.ChangeProp(changed));
        }
    }
}
