/*
 * Turns enum members and resource keys into text, using one ResourceManager per resource type and
 * language, cached in process-wide concurrent dictionaries. A type opts in with
 * NLanguageResourceAttribute, whose base resource name gets "_" plus an extension for non-Turkish
 * languages. If that resource is absent, the Turkish one is used. A type with no resource at all
 * falls back to an IEnumDisplayName attribute or the member name. Calls without an explicit
 * language take it from NLanguageResourceManager.GetLanguageContext() at call time.
 */
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Resources;

namespace ZENMETRA.Common.Localization
{
    /// <summary>
    /// Dil mesajlarini barindirmak icin kullanilacak sinif.
    /// </summary>
    public static class NLanguageResource
    {
        /// <summary>
        /// The cache is keyed by language and full type name, and entries are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ResourceManager> ResourceManagers;
        private static readonly ConcurrentDictionary<string, Type> ResourceManagersWithAliases;

        static NLanguageResource()
        {
            ResourceManagers = new ConcurrentDictionary<string, ResourceManager>();
            ResourceManagersWithAliases = new ConcurrentDictionary<string, Type>();
        }

        private static string GetResourceManagersWithLangKey(Type type, LanguageTypeEnum languageType)
        {
            // Produces keys such as "Turkish_" followed by the full type name.
            return string.Format("{0}_{1}", languageType.ToString(), type.ToString());
        }

        private static string GetLanguageExtension(LanguageTypeEnum languageType)
        {
            // Turkish uses the base resource name with no suffix. Another language adds "_" plus
            // its extension attribute value; for example, base "App.Res" and extension "de" give
            // "App.Res_de".
            if (languageType != LanguageTypeEnum.Turkish)
            {
                //Dil secili ve turkiye harici bir sey, o zaman varsa atributtan extension bilgisini al
                NLanguageExtensionAttribute langAttr = languageType.GetCustomAttribute<NLanguageExtensionAttribute>(true);
                if (langAttr.Assigned())
                {
                    //Extension varsa
                    return "_" + langAttr.Extension;
                }
            }
            return string.Empty;
        }

        private static ResourceManager GetResourceManager(Type type)
        {
            return GetResourceManager(type, LanguageTypeEnum.Turkish);
        }

        private static ResourceManager GetResourceManager(Type type, LanguageTypeEnum languageType)
        {
            ResourceManager res = null;
            // Only pairs that were built before are found here. A failed build is not stored, so a
            // missing resource repeats the reflection below on every call.
            ResourceManagers.TryGetValue(GetResourceManagersWithLangKey(type, languageType), out res);

            if (res != null)
            {
                return res;
            }

            //İlk create da ise GetCustomAttributes ile maliyet olusuyor. Alias ta kullanilmak istenirse,
            //cachelenen Dictionary'e de eklenmesi gerekli.
            object[] attrs = type.GetCustomAttributes(typeof(NLanguageResourceAttribute), false);
            if (attrs.Length == 0)
            {
                return null;
            }

            // Only the first NLanguageResourceAttribute on the type is used.
            NLanguageResourceAttribute rAttr = attrs[0] as NLanguageResourceAttribute;
            if (rAttr != null)
            {
                string resource = rAttr.Resource + GetLanguageExtension(languageType);
                Type resType = rAttr.Type;

                if (!string.IsNullOrEmpty(resource) && resType != null)
                {
                    // A resource counts as present only if a type with that full name exists in
                    // the attribute type's assembly. Otherwise null lets callers fall back to
                    // Turkish.
                    if (resType.Assembly.GetType(resource) == null)
                    {
                        //Bu dil tipi icin resource yok demektir
                        return null;
                    }
                    res = new ResourceManager(resource, resType.Assembly);
                    // If another thread stored a manager first, TryAdd keeps that one, and this
                    // call returns its own equivalent instance.
                    ResourceManagers.TryAdd(GetResourceManagersWithLangKey(type, languageType), res);
                    if (!string.IsNullOrEmpty(rAttr.Alias))
                    {
                        // An alias is registered only after a typed lookup has created the
                        // manager, so Translate(alias, ...) finds nothing until then. It names the
                        // type, so that each lookup takes the manager of the current language.
                        ResourceManagersWithAliases.TryAdd(rAttr.Alias, type);
                    }
                    return res;
                }
            }

            return null;
        }

        public static string Translate(this Enum lang, LanguageTypeEnum languageType)
        {
            if (lang == null)
            {
                return string.Empty;
            }
            string res_req = InnerTranslate(lang.GetType(), lang.ToString(), languageType);
            if (!string.IsNullOrEmpty(res_req))
            {
                return res_req;
            }
            // Reached only when InnerTranslate returns empty. A missing key does not cause this,
            // because it yields "[?]" plus the name.
            return lang.ToString();
        }

        /// <summary>
        /// Verilen enumdan sourceAttribute degerini getirir.
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static string Translate(this Enum lang)
        {
            if (lang == null)
            {
                return string.Empty;
            }
            string res_req = InnerTranslate(lang.GetType(), lang.ToString());
            if (!string.IsNullOrEmpty(res_req))
            {
                return res_req;
            }

            return lang.ToString();
        }

        /// <summary>
        /// Verilen sourceAttribute degerini getirir.
        /// </summary>
        /// <param name="resType">orn. typeof(RestStatus)</param>
        /// <param name="resource">Translation'a cevirmek istedigimiz sourceAttribute. orn. Ok</param>
        /// <returns></returns>
        public static string Translate(Type resType, string resource)
        {
            if (resource == null)
            {
                return string.Empty;
            }

            // Unlike the enum overloads, this has no name fallback: a missing key comes back as
            // "[?]" plus the key, for example "[?]Ok".
            return InnerTranslate(resType, resource);
        }

        /// <summary>
        /// Verilen sourceAttribute degerini getirir.
        /// </summary>
        /// <param name="resAlias"></param>
        /// <param name="resource"></param>
        /// <returns></returns>
        public static string Translate(string resAlias, string resource)
        {
            if (resAlias == null)
            {
                return string.Empty;
            }
            Type type = null;
            // An unknown alias, including one whose manager has not been created yet, gives an
            // empty string.
            ResourceManagersWithAliases.TryGetValue(resAlias, out type);
            // As in InnerTranslate, a language without its own resource falls back to Turkish.
            ResourceManager res = type == null ? null : GetResourceManager(type, NLanguageResourceManager.GetLanguageContext().GetCurrentLanguage()) ?? GetResourceManager(type);
            if (res == null)
            {
                return string.Empty;
            }

            string resp = res.GetString(resource, System.Globalization.CultureInfo.CurrentCulture);
            if (string.IsNullOrEmpty(resp))
            {
                // Here a missing key returns a bare "[?]" without the key.
                return "[?]";
            }
            return resp;
        }

        /// <summary>
        /// Working with SourceAttr
        /// </summary>
        public class LanguageRepository
        {
            /// <summary>
            /// The first registration per module id wins, because TryAdd ignores later ones.
            /// GetModuleResource returns null for unknown ids.
            /// </summary>
            private static ConcurrentDictionary<int, Type> _moduleResources = new ConcurrentDictionary<int, Type>();

            static LanguageRepository()
            {
            }

            public static void AddModuleResource(int moduleId, Type resourceManager)
            {
                _moduleResources.TryAdd(moduleId, resourceManager);
            }

            public static Type GetModuleResource(int moduleId)
            {
                Type type = null;
                _moduleResources.TryGetValue(moduleId, out type);
                return type;
            }
        }

        public static string TranslateNonLangEnum(this Enum @enum)
        {
            if (@enum == null)
            {
                return string.Empty;
            }
            return InnerTranslateNonLangEnum(@enum.GetType(), @enum.ToString());
        }

        private static string InnerTranslateNonLangEnum(Type resType, string resource)
        {
            // Looks up the field named by the enum's text. A combined flags value such as "A, B"
            // has no such field and is returned as it is.
            FieldInfo fieldInfo = resType.GetField(resource);
            if (fieldInfo != null)
            {
                // Only the first display-name attribute counts; without one, the member name is
                // returned.
                IEnumDisplayName[] sourceAttrs = fieldInfo.GetCustomAttributes(typeof(IEnumDisplayName), false) as IEnumDisplayName[];

                if (sourceAttrs == null || sourceAttrs.Length == 0)
                {
                    return resource;
                }
                return sourceAttrs[0].GetDisplayName();
            }
            return resource;
        }

        private static string InnerTranslate(Type resType, string resource)
        {
            // The language is read from the active context on every call, so a culture change made
            // through the default context applies right away.
            LanguageTypeEnum lng = NLanguageResourceManager.GetLanguageContext().GetCurrentLanguage();
            return InnerTranslate(resType, resource, lng);
        }

        private static string InnerTranslate(Type resType, string resource, LanguageTypeEnum languageType)
        {
            ResourceManager resourceManager = GetResourceManager(resType, languageType);
            // A language without its own resource falls back to the Turkish manager.
            if (resourceManager == null && languageType != LanguageTypeEnum.Turkish)
            {
                resourceManager = GetResourceManager(resType);
            }

            if (resourceManager != null)
            {
                // Text is read with CurrentCulture, so ResourceManager may also consult
                // culture-specific resources for the chosen base name.
                string resp = resourceManager.GetString(resource, System.Globalization.CultureInfo.CurrentCulture);
                if (!string.IsNullOrEmpty(resp))
                {
                    return resp;
                }
            }
            else
            {
                // There is no resource in either language, so the value is treated as a plain
                // enum.
                return InnerTranslateNonLangEnum(resType, resource);
            }

            // A manager exists but has no non-empty text for the key; for example, "Ok" becomes
            // "[?]Ok".
            return "[?]" + resource;
        }
    }
}
