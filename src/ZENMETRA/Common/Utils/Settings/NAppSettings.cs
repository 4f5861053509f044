using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Configuration;

namespace ZENMETRA.Common.Utils.Settings
{
    public class NAppSettings
    {
        /// <summary>
        /// Zwraca wartość dla podanego klucza z 
        /// pliku konfiguracyjnego
        /// </summary>        
        public static string ReadSetting(string key, string defaultValue = "")
        {
            // A missing or unassigned key gives defaultValue.
            var sRes = ConfigurationManager.AppSettings.Get(key);
            if (sRes.NotAssigned()) sRes = defaultValue;
            return sRes;
        }

        /// <summary>
        /// Zwraca wartość dla podanego klucza z 
        /// pliku konfiguracyjnego
        /// </summary>  
        public static T ReadSetting<T>(string key, T defaultValue = default)
        {
            var sRes = ConfigurationManager.AppSettings.Get(key);
            if (!sRes.Assigned()) return defaultValue;
            // Convert.ChangeType uses the current culture and throws if the text does not fit T.
            return (T)Convert.ChangeType(sRes, typeof(T));
        }
    }
}
