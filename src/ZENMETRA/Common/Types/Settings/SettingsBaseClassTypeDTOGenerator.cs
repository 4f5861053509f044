/*
 * Describes settings types as a tree of DTOs by reflection and serializes objects to compact XML.
 * GenerateDTO fills a T with assembly title, namespace, type name and version, then classifies the
 * type as enum, list, nullable, array, primitive or class. For the wrapper kinds it recurses into
 * the underlying or element type, and for classes into each public property. Property-level calls
 * also pass the PropertyInfo, so the NSetting attribute and localized names, categories and
 * descriptions are collected. Both entry points log failures through the NTrace singleton and
 * rethrow.
 */
#region Using Directives

using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#endregion

namespace ZENMETRA.Common.Types.Settings
{
    public static class SettingsBaseClassTypeDTOGenerator
    {
        #region Public Methods

        /// <summary>
        /// Extension on any object; a null instance fails on GetType inside, and that failure is
        /// logged and rethrown.
        /// </summary>
        public static string GenerateXML(this object instance)
        {
            return Internal_GenerateXML(instance);
        }

        /// <summary>
        /// At the root, name and pi stay null; the recursion supplies each property's name and
        /// PropertyInfo.
        /// </summary>
        public static T GenerateDTO<T>(this Type classType, string name = null, PropertyInfo pi = null) where T : ISettingsClassTypeDTOBase, new()
        {
            return Internal_GenerateDTO<T>(classType, name, pi);
        }

        #endregion

        #region Private & Internal Methods

        private static string Internal_GenerateXML(this object instance)
        {
            try
            {
                using (System.IO.StringWriter sw = new System.IO.StringWriter())
                {
                    // No indentation and no XML declaration, so the result is a single line
                    // starting at the root element.
                    using (var xtw = System.Xml.XmlWriter.Create(sw, new System.Xml.XmlWriterSettings
                    {
                        Indent = false,
                        OmitXmlDeclaration = true
                    }))
                    {
                        System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace keeps XmlSerializer from
                        // adding its default xsi and xsd declarations to the root element.
                        ns.Add("", "");

                        // Built from the runtime type, so a derived instance serializes with its
                        // own members; XmlSerializer requires that type to be public and to have a
                        // parameterless constructor.
                        System.Xml.Serialization.XmlSerializer akis = new System.Xml.Serialization.XmlSerializer(instance.GetType());
                        akis.Serialize(xtw, instance, ns);
                        sw.Flush();
                        return sw.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are written to the NTrace singleton before propagating to the caller.
                Common.Types.Patterns.NSingleton<Common.Utils.Diagnostics.Tracing.NTrace>.Instance().Error(ex, true);
                throw ex;
            }
        }

        private static T Internal_GenerateDTO<T>(Type classType, string name = null, PropertyInfo pi = null) where T : ISettingsClassTypeDTOBase, new()
        {
            try
            {
                T Return = new T();
                // AssemblyName receives the type's namespace, not the assembly name; for
                // NFluentDSettings that is ZENMETRA.Common.Types.Settings.
                Return.AssemblyTitle = classType.Assembly.GetAppTitle();
                Return.AssemblyName = classType.Namespace;
                Return.TypeName = classType.Name;
                Return.MemberName = name;
                // Starts as the four-part assembly version and is replaced by the file version
                // text when the assembly has an AssemblyFileVersionAttribute with a version.
                Return.Version = classType.Assembly.GetName().Version.ToString(4);
                var assemblyVersionAttr = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(classType.Assembly, typeof(AssemblyFileVersionAttribute), false);
                if (assemblyVersionAttr.Assigned() && assemblyVersionAttr.Version.Assigned())
                {
                    Return.Version = assemblyVersionAttr.Version;
                }
                // Only property-level calls have a PropertyInfo, so the root DTO gets no attribute
                // data.
                if (pi.Assigned())
                {
                    Return.Attribute = ToSettingsAttribute(pi);
                    Return.LocalizedDisplayNameAttribute = ToDisplayNameAttribute(pi);
                    Return.LocalizedCategoryAttribute = ToCategoryAttribute(pi);
                    Return.LocalizedDescriptionAttribute = ToDescriptionAttribute(pi);
                }
                // Stays empty unless the type is a class, so every other kind gets an empty
                // PropertyTypesBase rather than null.
                List<T> PropertyTypes = new List<T>();

                // Order matters: enums, Nullable<T> and other structs are not classes and would be
                // caught by the primitive test, so their tests come first; arrays are classes, so
                // their test must come before the class fallback.
                if (classType.IsEnum)
                {
                    Return.ClassType = SettingsClassPropertyTypes.Enum;
                    Return.EnumValues = GetEnumValues(classType);
                    Return.UnderlyingTypeBase = classType.GetEnumUnderlyingType().GenerateDTO<T>();
                }
                else if (classType.IsGenericType && classType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Return.ClassType = SettingsClassPropertyTypes.List;
                    Return.UnderlyingTypeBase = classType.GetGenericArguments()[0].GenerateDTO<T>();
                }
                else if (classType.IsGenericType && classType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    Return.ClassType = SettingsClassPropertyTypes.Nullable;
                    Return.UnderlyingTypeBase = classType.GetGenericArguments()[0].GenerateDTO<T>();
                }
                else if (classType.IsArray)
                {
                    Return.ClassType = SettingsClassPropertyTypes.Array;
                    Return.UnderlyingTypeBase = classType.GetElementType().GenerateDTO<T>();
                }
                else if (classType.IsPrimitive || !classType.IsClass || classType.Name == "String")
                {
                    Return.ClassType = SettingsClassPropertyTypes.Primitive;
                }
                else
                {
                    Return.ClassType = SettingsClassPropertyTypes.Class;
                }

                if (Return.ClassType == SettingsClassPropertyTypes.Class)
                {
                    // GetProperties without flags returns public instance properties, inherited
                    // ones included, and each becomes a child DTO.
                    foreach (var property in classType.GetProperties())
                    {
                        PropertyTypes.Add(property.PropertyType.GenerateDTO<T>(property.Name, property));
                    }
                }

                Return.PropertyTypesBase = PropertyTypes.Cast<ISettingsClassTypeDTOBase>().ToList();


                // When T also implements the typed ISettingsClassTypeDTO<T>, the same children and
                // underlying type are exposed as T as well.
                if (typeof(ISettingsClassTypeDTO<T>).IsAssignableFrom(typeof(T)))
                {
                    var baseGeneric = (ISettingsClassTypeDTO<T>)Return;
                    if (PropertyTypes.Assigned())
                    {
                        baseGeneric.PropertyTypes = PropertyTypes.Cast<T>().ToList();
                    }
                    baseGeneric.UnderlyingType = (T)Return.UnderlyingTypeBase;
                }

                return Return;
            }
            catch (Exception ex)
            {
                Common.Types.Patterns.NSingleton<Common.Utils.Diagnostics.Tracing.NTrace>.Instance().Error(ex, true);
                throw ex;
            }
        }

        /// <summary>
        /// GetEnumNames and GetEnumValues return entries in the same order, sorted by unsigned
        /// value, so index i pairs each name with its value; enum { A = 2, B = 1 } yields B "1"
        /// then A "2".
        /// </summary>
        private static List<EnumNameValueDTO> GetEnumValues(Type enumType)
        {
            List<EnumNameValueDTO> Return = new List<EnumNameValueDTO>();
            var names = enumType.GetEnumNames();
            var i = 0;
            foreach (var val in enumType.GetEnumValues())
            {
                // Converting to the underlying type makes ToString produce the number rather than
                // the member name.
                Return.Add(new EnumNameValueDTO
                {
                    Name = names[i],
                    Value = Convert.ChangeType(val, enumType.GetEnumUnderlyingType()).ToString()
                });
                i++;
            }
            return Return;
        }

        private static NSettingAttribute ToSettingsAttribute(PropertyInfo pi)
        {
            // Passes every custom attribute on the property, inherited ones included, to
            // NSettingAttribute.GetSettingsAttribute.
            return NSettingAttribute.GetSettingsAttribute(pi.GetCustomAttributes());
        }

        /// <summary>
        /// Keeps only language-tagged display names. Then, for each LanguageTypeEnum value whose
        /// entries do not number exactly one, it adds a translation from the declaring type's
        /// assembly; a language given twice keeps both and gains a third. E.g.
        /// NFluentDSettings.Host with no tagged names gets one translation of key Host per
        /// language.
        /// </summary>
        private static NSettingsDisplayNameAttribute[] ToDisplayNameAttribute(PropertyInfo pi)
        {
            List<NSettingsDisplayNameAttribute> Return = pi
                .GetCustomAttributes<NSettingsDisplayNameAttribute>(true)
                .Where(a => a.LanguageType.Assigned())
                .ToList();
            var resourceAttribute = pi
               .GetCustomAttributes<NSettingsDisplayNameResourceAttribute>(true)
               .FirstOrDefault();
            // Without a resource attribute, the property name itself is the key.
            var key = resourceAttribute.Assigned() ? resourceAttribute.ResourceKey : pi.Name;
            foreach (Localization.LanguageTypeEnum language in Enum.GetValues(typeof(Localization.LanguageTypeEnum)))
                if (Return.Where(a => a.LanguageType.Assigned() && a.LanguageType.Value.ToString() == language.ToString()).Count() != 1)
                    Return.Add(new NSettingsDisplayNameAttribute(language, Localization.ResourcePool.NLanguageResourcePoolManager.TranslateFromResourcePool(pi.DeclaringType.Assembly, key, language)));
            return Return.ToArray();
        }

        /// <summary>
        /// Same scheme as for display names, but translations are added only when a category
        /// resource attribute exists; with none, only the explicitly tagged categories are
        /// returned, possibly an empty array.
        /// </summary>
        private static NSettingsCategoryAttribute[] ToCategoryAttribute(PropertyInfo pi)
        {
            List<NSettingsCategoryAttribute> Return = pi
                .GetCustomAttributes<NSettingsCategoryAttribute>(true)
                .Where(a => a.LanguageType.Assigned())
                .ToList();
            var resourceAttribute = pi
                 .GetCustomAttributes<NSettingsCategoryResourceAttribute>(true)
                 .FirstOrDefault();
            if (resourceAttribute.Assigned())
            {
                foreach (Localization.LanguageTypeEnum language in Enum.GetValues(typeof(Localization.LanguageTypeEnum)))
                    if (Return.Where(a => a.LanguageType.Assigned() && a.LanguageType.Value.ToString() == language.ToString()).Count() != 1)
                        Return.Add(new NSettingsCategoryAttribute(language, Localization.ResourcePool.NLanguageResourcePoolManager.TranslateFromResourcePool(pi.DeclaringType.Assembly, resourceAttribute.ResourceKey, language)));
            }
            return Return.ToArray();
        }

        /// <summary>
        /// Same scheme again, with the key falling back to the property name plus Desc, e.g. Port
        /// becomes PortDesc, which matches the keys NFluentDSettings names explicitly.
        /// </summary>
        private static NSettingsDescriptionAttribute[] ToDescriptionAttribute(PropertyInfo pi)
        {
            List<NSettingsDescriptionAttribute> Return = pi
                .GetCustomAttributes<NSettingsDescriptionAttribute>(true)
                .Where(a => a.LanguageType.Assigned())
                .ToList();
            var resourceAttribute = pi
               .GetCustomAttributes<NSettingsDescriptionResourceAttribute>(true)
               .FirstOrDefault();
            var key = resourceAttribute.Assigned() ? resourceAttribute.ResourceKey : pi.Name + "Desc";
            foreach (Localization.LanguageTypeEnum language in Enum.GetValues(typeof(Localization.LanguageTypeEnum)))
                if (Return.Where(a => a.LanguageType.Assigned() && a.LanguageType.Value.ToString() == language.ToString()).Count() != 1)
                    Return.Add(new NSettingsDescriptionAttribute(language, Localization.ResourcePool.NLanguageResourcePoolManager.TranslateFromResourcePool(pi.DeclaringType.Assembly, key, language)));
            return Return.ToArray();
        }

        #endregion

    }
}
