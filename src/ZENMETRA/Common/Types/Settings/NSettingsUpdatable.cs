/*
 * Base for settings objects that can be refreshed from a newer instance and compared with one.
 * Both parts are driven by reflection over T's public instance properties. UpdateSettings copies
 * each property value from the new object into this one. GetValidationCode joins the values into a
 * string with a '#' after each, which ChangeProp compares. Nested INSettingsUpdatable values
 * contribute their own code.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using ZENMETRA.Common.Utils.Extensions;

namespace ZENMETRA.Common.Types.Settings
{
    //T signature : INSettingsUpdatable
    [DataContract(Name = "NSettingsUpdatable", Namespace = "http://www.vendor.example/ZENMETRA/")]
    public class NSettingsUpdatable<T> : INSettingsUpdatable where T : INSettingsUpdatable
    {
        private Type tp;
        private PropertyInfo[] pInfos;

        /// <summary>
        /// The type and the property list are resolved lazily and kept per instance, so reflection
        /// over T runs once per object.
        /// </summary>
        private Type MyType
        {
            get {
                if (tp.NotAssigned()) tp = typeof(T);
                return tp;

            }
        }

        private PropertyInfo[] PropInfos
        {
            get
            {
                if (pInfos.NotAssigned()) pInfos = MyType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                return pInfos;
            }
        }

        /// <summary>
        /// Settings kaydını güncellemek için çağırılır. 
        /// </summary>
        /// <param name="newSettings">Güncel settings nesnesi</param>
        public void Update(T newSettings)
        {
            ((INSettingsUpdatable)this).UpdateSettings(newSettings);
        }
        
        /// <summary>
        /// Settings sınıfına ilişkin kod döndürür
        /// </summary>
        /// <param name="settings">Nesne örneği</param>
        /// <returns></returns>
        public string GetValidationCode(T settings)
        {
            // Example: properties Level=Error and Path=null give "Error##"; a nested updatable
            // adds its own code with no separator after it.
            var validationCode = string.Empty;
            foreach (var propinfo in PropInfos)
            {
                var prop = MyType.GetProperty(propinfo.Name, BindingFlags.Public | BindingFlags.Instance);
                if (prop.NotAssigned()) continue;
                // A null property value adds only its "#".
                var val = prop.GetValue(settings);

                if (val is INSettingsUpdatable)
                    validationCode += ((INSettingsUpdatable)val).GetValidationCode();
                else
                    validationCode += val + "#";

            }
            return validationCode;
        }

        public bool ChangeProp(T newSettings)
        {
            // True when the two codes differ; values with the same ToString text count as
            // unchanged.
            return ((INSettingsUpdatable)this).GetValidationCode() != GetValidationCode(newSettings);
        }

        void INSettingsUpdatable.UpdateSettings(INSettingsUpdatable newSettings)
        {
            foreach (var pInfo in PropInfos)
            {
                var prop = MyType.GetProperty(pInfo.Name, BindingFlags.Public | BindingFlags.Instance);
                if (prop.NotAssigned()) continue;

                var value = prop.GetValue(newSettings);

                pInfo.SetValue(this, value, null);
            }
        }

        string INSettingsUpdatable.GetValidationCode()
        {
            // Requires this object to be a T; otherwise the cast throws InvalidCastException.
            return this.GetValidationCode((T)(object)this);
        }
    }
}
