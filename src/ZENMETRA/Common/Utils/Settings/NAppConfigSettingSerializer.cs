/*
 * Stores settings as an XML file shaped like an appSettings section, with one add element holding
 * key and value attributes per setting. Serialize flattens the settings into key-value pairs
 * through the base class, writes each value as text and creates the folder if needed. Deserialize
 * reads the pairs back as strings and leaves the conversion to SetValues.
 */
using ZENMETRA.Common.Types.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZENMETRA.Common.Utils.Settings
{
    public class NAppConfigSettingSerializer : NSettingsSerializer
    {
        [XmlRoot("appSettings")]
        public class AppConfig
        {
            [XmlElement("add")]
            public List<AppConfigItem> Items { get; set; }

            public AppConfig()
            {
                Items = new List<AppConfigItem>();
            }
        }

        public class AppConfigItem
        {
            [XmlAttribute("key")]
            public string Key { get; set; }

            [XmlAttribute("value")]
            public string Value { get; set; }
        }

        private string _fileName;

        public NAppConfigSettingSerializer(Type type, string fileName) : base(type)
        {
            _fileName = fileName;
        }

        public override void Serialize(NSettingsBase settings)
        {
            var vars = GetValues(settings);

            var obj = new AppConfig();

            foreach (var item in vars)
            {
                obj.Items.Add(new AppConfigItem
                {
                    Key = item.Key,
                    Value = item.Value.ToString()
                });
            }

            // A bare file name has no directory part, so nothing is created and the path resolves
            // against the current directory.
            var directory = Path.GetDirectoryName(_fileName);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            using (var writer = XmlWriter.Create(_fileName))
            {
                var serializer = new XmlSerializer(typeof(AppConfig));
                // An empty namespace set keeps the serializer from adding xsi and xsd declarations
                // to the root element.
                var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
                serializer.Serialize(writer, obj, ns);
                writer.Flush();
                writer.Close();
            }
        }

        public override NSettingsBase Deserialize()
        {
            AppConfig obj = null;
            using (var reader = XmlReader.Create(_fileName))
            {
                var serializer = new XmlSerializer(typeof(AppConfig));
                obj = (AppConfig)serializer.Deserialize(reader);
            }

            // The settings type needs a public parameterless constructor for this call.
            var settings = (NSettingsBase)Activator.CreateInstance(_settingType);

            var kvpVars = new List<KeyValuePair<string, object>>();

            foreach (var item in obj.Items)
            {
                // Values stay strings here; keys that match no property are dropped later by
                // SetValues.
                kvpVars.Add(new KeyValuePair<string, object>(item.Key, item.Value));
            }

            SetValues(settings, kvpVars);

            return settings;
        }
    }
}
