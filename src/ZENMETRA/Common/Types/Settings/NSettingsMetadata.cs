using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace ZENMETRA.Common.Types.Settings
{
    /// <summary>
    /// Settings sınıfını miras alan objelerin metadatasıdır.
    /// </summary>
    public sealed class NSettingsMetadata
    {
        /// <summary>
        /// Reflection metodu ile performans amaçlı ilk defada // loadMetadata // daha sonradan dictionary üzerinden settings tipi metadata okunuyor
        /// Önceden okunan tip bir daha okunmuyor.
        /// </summary>
        private static ConcurrentDictionary<Type, NSettingsMetadata> _metadataCache = null;
        /// <summary>
        /// Guards the build of new cache entries so each type is loaded once even when several
        /// threads miss at the same time.
        /// </summary>
        private static object _mutex = null;

        static NSettingsMetadata()
        {
            _mutex = new object();
            _metadataCache = new ConcurrentDictionary<Type, NSettingsMetadata>();
        }

        /// <summary>
        /// Settings için verilen tipin metadatasını getirir. İlk defa yapılan işlem Reflection metodu ile okunur. Sonrasında Dictionary de cachelenerek hızlı erişim sağlanır
        /// </summary>
        /// <param name="settingType"></param>
        /// <returns></returns>
        public static NSettingsMetadata GetSettingMetadata(Type settingType)
        {
            // Only NSettingsBase types are accepted; anything else throws before the cache is
            // touched.
            if (!typeof(NSettingsBase).IsAssignableFrom(settingType))
                throw new Exception(string.Format("Settings type must inherit from '{0}'", settingType.FullName));

            NSettingsMetadata result = null;
            // Lock-free read first; the lock is taken only on a miss, and the second read inside
            // it stops a duplicate load.
            _metadataCache.TryGetValue(settingType, out result);

            if (result == null)
            {
                lock (_mutex)
                {
                    _metadataCache.TryGetValue(settingType, out result);
                    if (result == null)
                    {
                        // loadMetadata can call back into this method for nested settings types;
                        // the lock is re-entrant on the same thread, so that recursion does not
                        // deadlock.
                        result = loadMetadata(settingType);
                        _metadataCache.TryAdd(settingType, result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Metadata of a group of settings inside a settings class; unlike GetSettingMetadata it
        /// also takes groups that do not derive from NSettingsBase, such as NTraceSettings.
        /// </summary>
        internal static NSettingsMetadata GetGroupMetadata(Type groupType)
        {
            return _metadataCache.GetOrAdd(groupType, loadMetadata);
        }

        /// <summary>
        /// Metadata okuma işlemi gerçekleştirilir
        /// </summary>
        /// <param name="settingType"></param>
        /// <returns></returns>
        private static NSettingsMetadata loadMetadata(Type settingType)
        {
            // Properties is keyed by serialize name, so a duplicate name on two properties makes
            // Add throw.
            var result = new NSettingsMetadata(settingType);
            result.Properties = new Dictionary<string, NSettingPropertyMetadata>();
            

            foreach (var propertyInfo in result.SettingType.GetProperties())
            {
                // Nested settings types are loaded into the cache now; their properties are not
                // added to this type's list.
                if (propertyInfo.PropertyType.IsSubclassOf(typeof(NSettingsBase)))
                    GetSettingMetadata(propertyInfo.PropertyType);

                // Only the first NSettingAttribute is used, and only when Serialize is true, which
                // is the default.
                var nSettingAttributeList = propertyInfo.GetCustomAttributes(typeof(NSettingAttribute), true);
                if (nSettingAttributeList.Length > 0)
                    if (((NSettingAttribute)nSettingAttributeList[0]).Serialize)
                    {
                        var setting = (NSettingAttribute)nSettingAttributeList[0];
                        var metadata = new NSettingPropertyMetadata
                        {
                            Name = propertyInfo.Name,
                            Type = propertyInfo.PropertyType,
                            SerializeName = string.IsNullOrEmpty(setting.SerializeName)
                            ? propertyInfo.Name : setting.SerializeName,
                            PropertyInfo = propertyInfo
                        };
                        result.Properties.Add(metadata.SerializeName, metadata);
                    }
            }

            // Interface properties with NSettingAttribute are added too; one whose serialize name
            // matches a class property makes Add throw.
            var allInterfaces = result.SettingType.GetInterfaces();

            foreach (var nInterface in allInterfaces)
                foreach (var prop in nInterface.GetProperties())
                {
                    var nSettingAttributeList = prop.GetCustomAttributes(typeof(NSettingAttribute), true);
                    if (nSettingAttributeList.Length > 0)
                    {
                        if (((NSettingAttribute)nSettingAttributeList[0]).Serialize)
                        {
                            var setting = (NSettingAttribute)nSettingAttributeList[0];
                            var metadata = new NSettingPropertyMetadata
                            {
                                Name = prop.Name,
                                Type = prop.PropertyType,
                                SerializeName = string.IsNullOrEmpty(setting.SerializeName) ? prop.Name : setting.SerializeName,
                                PropertyInfo = prop
                            };
                            result.Properties.Add(metadata.SerializeName, metadata);
                        }
                    }

                }

            return result;
        }

        
        /// <summary>
        /// Settingsmetadata yapıcı metodu
        /// </summary>
        /// <param name="type"></param>
        public NSettingsMetadata(Type type)
        {
            this.SettingType = type;
        }

        /// <summary>
        /// Setting sınıfının tipi
        /// </summary>
        public Type SettingType { get; private set; }
        /// <summary>
        /// Setting sınıfına ilişkin özelliklerin metadatasını içerir
        /// </summary>
        public Dictionary<string, NSettingPropertyMetadata> Properties;
    }
}
