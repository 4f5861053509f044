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
        private NSettingsMetadata _metadata;
        protected Type _settingType;

        public abstract void Serialize(NSettingsBase settings);
        public abstract NSettingsBase Deserialize();

        public NSettingsSerializer(Type settingType)
        {
            _metadata = NSettingsMetadata.GetSettingMetadata(settingType);
            _settingType = settingType;
        }

        /// <summary>
        /// Properties of nested settings types are flattened into the same list under their own
        /// names, so names must not clash across groups. A null group adds nothing.
        /// </summary>
        protected List<KeyValuePair<string, object>> GetValues(NSettingsBase settingsObj)
        {
            var vars = new List<KeyValuePair<string, object>>();

            foreach (var prop in _metadata.Properties.Values)
            {
                if (prop.PropertyInfo.PropertyType.IsSubclassOf(typeof(NSettingsBase)))
                {
                    var innerVars = new List<KeyValuePair<string, object>>();
                    var t = NSettingsMetadata.GetSettingMetadata(prop.PropertyInfo.PropertyType);
                    var o = GetValue(settingsObj, prop.PropertyInfo) as NSettingsBase;
                    if (o != null)
                    {
                        foreach (var mtprt in t.Properties.Values)
                        {
                            innerVars.Add(new KeyValuePair<string, object>(mtprt.SerializeName, GetValue(o, mtprt.PropertyInfo)));
                        }

                        vars.AddRange(innerVars);
                    }
                }
                else
                {
                    vars.Add(new KeyValuePair<string, object>(prop.SerializeName, GetValue(settingsObj, prop.PropertyInfo)));
                }
            }

            return vars;
        }

        protected List<KeyValuePair<string, object>> GetAttributes(NSettingsBase settingsObj)
        {
            List<KeyValuePair<string, object>> attrs = new List<KeyValuePair<string, object>>();
            foreach (var prop in _metadata.Properties.Values)
            {
                // Only the first NSettingAttribute counts, and only when its Serialize flag is
                // set.
                var settingAttr = prop.PropertyInfo.GetCustomAttributes(typeof(NSettingAttribute), true).ToArray();
                if (settingAttr.Length > 0 && ((NSettingAttribute)settingAttr[0]).Serialize)
                {
                    var att = (NSettingAttribute)settingAttr[0];
                    attrs.Add(new KeyValuePair<string, object>(prop.Name, att));
                }
            }
            return attrs;
        }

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

        protected void SetValues(NSettingsBase settings, List<KeyValuePair<string, object>> values)
        {
            // A key that is not a top-level property is looked for in each group type; every group
            // that has it gets the value.
            var groupProps = _metadata.Properties.Where(t => t.Value.PropertyInfo.PropertyType.IsSubclassOf(typeof(NSettingsBase)));
            foreach (var value in values)
            {
                NSettingPropertyMetadata prop = null;
                _metadata.Properties.TryGetValue(value.Key, out prop);
                if (prop.Assigned())
                {
                    SetValue(settings, prop.PropertyInfo, value.Value);
                }
                else if (groupProps.Any())
                {
                    var groups = groupProps.Select(t => t.Value);
                    foreach (var group in groups)
                    {
                        NSettingsMetadata.GetSettingMetadata(group.PropertyInfo.PropertyType).Properties.TryGetValue(value.Key, out prop);
                        if (prop.Assigned())
                        {
                            var o = GetValue(settings, group.PropertyInfo) as NSettingsBase;
                            // A missing group object is created first, so a loaded group is never
                            // left null.
                            if (o == null)
                            {
                                o = Activator.CreateInstance(group.PropertyInfo.PropertyType) as NSettingsBase;
                                SetValue(o, prop.PropertyInfo, value.Value);
                                SetValue(settings, group.PropertyInfo, o);
                            }
                            else
                            {
                                SetValue(o, prop.PropertyInfo, value.Value);
                                SetValue(settings, group.PropertyInfo, o);
                            }
                        }
                    }
                }
            }
        }

        private object GetValue(NSettingsBase setting, System.Reflection.PropertyInfo pInfo)
        {
            var type = pInfo.PropertyType;

            // A Nullable property is handled as its inner type, so a null value becomes that
            // type's default, e.g. 0 for int?.
            if (type.IsValueType && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                type = type.GetGenericArguments()[0];
            }

            var value = pInfo.GetValue(setting, null);

            if (value.NotAssigned())
            {
                value = GetDefault(type);
            }

            // Dates are written as text like "05.03.2024 14:30:00"; SetValue reads back the same
            // pattern.
            if (Type.GetTypeCode(type) == TypeCode.DateTime)
                value = ((DateTime)value).ToString("dd.MM.yyyy HH:mm:ss");

            return value;
        }

        private void SetValue(NSettingsBase setting, System.Reflection.PropertyInfo pInfo, object value)
        {
            var type = GetPropertyType(pInfo.PropertyType);

            // A null value becomes the type default: zero for value types, an empty string for
            // strings.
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
            else if (type.IsEnum)
            {
                // Enums are stored by name, so renaming a member breaks files already saved.
                value = Enum.Parse(type, value.ToString());
            }
            else
            {
                value = Convert.ChangeType(value, type);
            }
            pInfo.SetValue(setting, value, null);
        }

        private Type GetPropertyType(Type type)
        {
            if (type.IsPrimitive)
                return type;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                return type.GetGenericArguments()[0];
            return type;
        }

        /// <summary>
        /// Value types get their zero value and strings an empty string; other types get null.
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
