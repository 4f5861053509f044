/*
 * Base class that turns a settings object into a flat list of key-value pairs and back, driven by
 * the metadata NSettingsMetadata gives for the settings type. Plain properties are written under
 * their serialized names, while group properties are walked recursively so that their members join
 * the same list. Loading routes each key to the property that has it, at the top level or inside
 * groups, and converts the text to the property type. Derived classes choose the storage format
 * and call GetValues, SetValues or the attribute helpers from Serialize and Deserialize.
 */
using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZENMETRA.Common.Utils.Settings
{
    public abstract class NSettingsSerializer
    {
        /// <summary>
        /// Metadata for the top-level settings type, built once in the constructor; group metadata
        /// is fetched again on each walk.
        /// </summary>
        private NSettingsMetadata _metadata;
        /// <summary>
        /// Derived Deserialize methods create the empty settings object from this type.
        /// </summary>
        protected Type _settingType;

        public abstract void Serialize(NSettingsBase settings);
        public abstract NSettingsBase Deserialize();

        public NSettingsSerializer(Type settingType)
        {
            _metadata = NSettingsMetadata.GetSettingMetadata(settingType);
            _settingType = settingType;
        }

        /// <summary>
        /// Properties of nested groups of settings are flattened into the same list under their own
        /// names, so names must not clash across groups. A null group adds nothing.
        /// </summary>
        protected List<KeyValuePair<string, object>> GetValues(NSettingsBase settingsObj)
        {
            var vars = new List<KeyValuePair<string, object>>();
            AddValues(settingsObj, _metadata, vars);
            return vars;
        }

        private void AddValues(object settingsObj, NSettingsMetadata metadata, List<KeyValuePair<string, object>> vars)
        {
            foreach (var prop in metadata.Properties.Values)
            {
                if (IsGroup(prop.PropertyInfo.PropertyType))
                {
                    var o = prop.PropertyInfo.GetValue(settingsObj, null);
                    if (o != null)
                        AddValues(o, NSettingsMetadata.GetGroupMetadata(prop.PropertyInfo.PropertyType), vars);
                }
                else
                {
                    // Each plain property is read through GetValue, so null and DateTime values
                    // are normalized before any derived class sees them.
                    vars.Add(new KeyValuePair<string, object>(prop.SerializeName, GetValue(settingsObj, prop.PropertyInfo)));
                }
            }
        }

        /// <summary>
        /// A group is an NSettingsBase type, or a class such as NTraceSettings whose properties
        /// carry NSettingAttribute.
        /// </summary>
        private static bool IsGroup(Type type)
        {
            return type.IsClass && type != typeof(string) && type.GetProperties().Any(p => p.IsDefined(typeof(NSettingAttribute), true));
        }

        /// <summary>
        /// Only top-level properties are checked, and only the first NSettingAttribute counts. A
        /// property whose attribute has Serialize false is left out, and the key is the property
        /// name, not SerializeName.
        /// </summary>
        protected List<KeyValuePair<string, object>> GetAttributes(NSettingsBase settingsObj)
        {
            List<KeyValuePair<string, object>> attrs = new List<KeyValuePair<string, object>>();
            foreach (var prop in _metadata.Properties.Values)
            {
                var settingAttr = prop.PropertyInfo.GetCustomAttributes(typeof(NSettingAttribute), true).ToArray();
                if (settingAttr.Length > 0 && ((NSettingAttribute)settingAttr[0]).Serialize)
                {
                    var att = (NSettingAttribute)settingAttr[0];
                    attrs.Add(new KeyValuePair<string, object>(prop.Name, att));
                }
            }
            return attrs;
        }

        /// <summary>
        /// Uses the same filter as GetAttributes, but each entry bundles the normalized value, the
        /// attribute and the declared property type.
        /// </summary>
        protected Dictionary<string, object> GetJsonMetadata(NSettingsBase settingsObj)
        {
            var metadata = new Dictionary<string, object>();

            foreach (var prop in _metadata.Properties.Values)
            {
                var settingAttr = prop.PropertyInfo.GetCustomAttributes(typeof(NSettingAttribute), true).ToArray();
                if (settingAttr.Length > 0 && ((NSettingAttribute)settingAttr[0]).Serialize)
                {
                    var att = (NSettingAttribute)settingAttr[0];
                    metadata.Add(prop.Name, new NSettingJsonMetadata
                    {
                        Value = GetValue(settingsObj, prop.PropertyInfo),
                        SettingAttribute = att,
                        PropertyType = prop.PropertyInfo.PropertyType
                    });
                }
            }

            return metadata;
        }

        /// <summary>
        /// A key that no property matches makes SetKeyValue return false, which is ignored here, so
        /// unknown entries are skipped without error.
        /// </summary>
        protected void SetValues(NSettingsBase settings, List<KeyValuePair<string, object>> values)
        {
            foreach (var value in values)
                SetKeyValue(settings, _metadata, value.Key, value.Value);
        }

        /// <summary>
        /// A key that is not a property of this level is looked for in each group below it; every
        /// group that has it gets the value. A missing group object is created first, so a loaded
        /// group is never left null.
        /// </summary>
        private bool SetKeyValue(object settings, NSettingsMetadata metadata, string key, object value)
        {
            NSettingPropertyMetadata prop = null;
            metadata.Properties.TryGetValue(key, out prop);
            // A key that names a group property is not assigned directly; the search continues
            // into the groups below.
            if (prop.Assigned() && !IsGroup(prop.PropertyInfo.PropertyType))
            {
                SetValue(settings, prop.PropertyInfo, value);
                return true;
            }

            var found = false;
            foreach (var group in metadata.Properties.Values.Where(t => IsGroup(t.PropertyInfo.PropertyType)))
            {
                // A newly created group is kept only if the key was found inside it; otherwise it
                // is discarded and the property stays as it was.
                var o = group.PropertyInfo.GetValue(settings, null) ?? Activator.CreateInstance(group.PropertyInfo.PropertyType);
                if (SetKeyValue(o, NSettingsMetadata.GetGroupMetadata(group.PropertyInfo.PropertyType), key, value))
                {
                    group.PropertyInfo.SetValue(settings, o, null);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Nullable types are unwrapped first, so a null int? reads as 0, a null string as an empty
        /// string, and a null DateTime? as default(DateTime). Every DateTime then becomes text in
        /// the fixed day.month.year hours:minutes:seconds pattern.
        /// </summary>
        private object GetValue(object setting, System.Reflection.PropertyInfo pInfo)
        {
            var type = pInfo.PropertyType;

            if (type.IsValueType && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = type.GetGenericArguments()[0];
            }

            var value = pInfo.GetValue(setting, null);

            if (value.NotAssigned())
            {
                value = GetDefault(type);
            }

            if (Type.GetTypeCode(type) == TypeCode.DateTime)
                value = ((DateTime)value).ToString("dd.MM.yyyy HH:mm:ss");

            return value;
        }

        /// <summary>
        /// A null value loads as the underlying type's default, so a nullable property cannot be
        /// restored to null. Text is parsed by type: DateTime with day-first patterns, TimeSpan and
        /// enums by their own Parse, and anything else through Convert.ChangeType. That call uses
        /// the current culture and throws on text it cannot convert.
        /// </summary>
        private void SetValue(object setting, System.Reflection.PropertyInfo pInfo, object value)
        {
            var type = GetPropertyType(pInfo.PropertyType);

            if (value.NotAssigned())
            {
                value = GetDefault(type);
            }
            else if (Type.GetTypeCode(type) == TypeCode.DateTime)
            {
                IFormatProvider format = new DateTimeFormatInfo()
                {
                    ShortDatePattern = "dd.MM.yyyy",
                    LongDatePattern = "dd.MM.yyyy HH:mm:ss"
                };

                value = Convert.ToDateTime(value, format);
            }
            else if (type == typeof(TimeSpan))
            {
                value = TimeSpan.Parse(value.ToString());
            }
            else if (type.IsEnum)
            {
                value = Enum.Parse(type, value.ToString());
            }
            else
            {
                value = Convert.ChangeType(value, type);
            }
            pInfo.SetValue(setting, value, null);
        }

        /// <summary>
        /// Returns the underlying type of Nullable&lt;T&gt; and any other type unchanged; the
        /// primitive check only returns early.
        /// </summary>
        private Type GetPropertyType(Type type)
        {
            if (type.IsPrimitive)
                return type;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                return type.GetGenericArguments()[0];
            return type;
        }

        /// <summary>
        /// Value types get their zero value through Activator.CreateInstance, strings get an empty
        /// string, and any other reference type gets null.
        /// </summary>
        private static object GetDefault(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            else if (Type.GetTypeCode(type) == TypeCode.String)
            {
                return string.Empty;
            }

            return null;
        }
    }
}
