/*
 * Holds a process-wide static cache of localized texts, filled from the resx resources of enum
 * types that assemblies list in NResourceEnumTypesAttribute and from rows of the
 * LANGRESOURCECUSTOMIZATION table. Initialize stores the provider, whose app type, version and
 * tenant name the bucket every lookup and insertion uses, then scans loaded assemblies, extension
 * assemblies and the database; lookups load any unseen assembly on demand. Every insertion goes
 * through PutResourceItemToNativeCache, which keeps custom items ahead of resource texts, and
 * translation prefers them. Two locks guard the assembly list and the cache.
 */
using ZENMETRA.Common.ErrorRepository;
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.Localization.Exceptions;
using ZENMETRA.Common.Localization.Extensions;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;
using ZENMETRA.Common.Types.Patterns;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Resources;
using ZENMETRA.Common.Utils.Exceptions;

namespace ZENMETRA.Common.Localization.ResourcePool
{
    public static class NLanguageResourcePoolManager
    {
        /// <summary>
        /// Set by Initialize or SetCurrentCaches; every bucket key is built from its app type,
        /// version and tenant at the moment of the call, so if the provider's answers change,
        /// lookups and insertions move to another bucket.
        /// </summary>
        private static INLanguageResourcePoolProvider _resourceProvider = null;

        /// <summary>
        /// Bucket key (see GetAppVerTenantKey) to language to translation key to the items for that
        /// key; PutResourceItemToNativeCache keeps at most one custom item and one resource text
        /// per source assembly in each list.
        /// </summary>
        private static Dictionary<string, Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem>> _nativeResourceCache = new Dictionary<string, Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem>>();
        /// <summary>
        /// Every assembly already scanned, with the languages its resource enums have resources
        /// for, or null when it lists no resource enum types; an entry, null or not, stops the
        /// assembly from being scanned again.
        /// </summary>
        private static Dictionary<Assembly, List<LanguageTypeEnum>> _initializedAssemblyList = new Dictionary<Assembly, List<LanguageTypeEnum>>();
        /// <summary>
        /// Guards _initializedAssemblyList; where it is held together with
        /// _nativeResourceCacheLock, it is always the one taken first.
        /// </summary>
        private static readonly object _initializedAssemblyListLock = new object();
        private static readonly object _nativeResourceCacheLock = new object();

        #region remote methods

        //remote call için kullanlacak metodlar
        public static void GetCurrentCaches(out Dictionary<string, Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem>> nativeResourceCache, out Dictionary<string, List<LanguageTypeEnum>> assemblyList)
        {
            // The live cache dictionary is handed out, not a copy, so later insertions on this
            // side also show in it.
            nativeResourceCache = _nativeResourceCache;

            // Assemblies cannot be passed across a remote call, so they are keyed by full name
            // here and loaded again by name in SetCurrentCaches. Only those that hold resources
            // go: the others (generated serializer assemblies among them) may share a name or
            // not load by name, and the other side scans them again at no cost.
            assemblyList = _initializedAssemblyList.Where(key => key.Value != null).ToDictionary(key => key.Key.FullName, key=> key.Value);
        }

        /// <summary>
        /// Replaces provider, cache and assembly list together with what GetCurrentCaches produced
        /// on the other side; afterwards the provider check passes, so translation runs without
        /// Initialize.
        /// </summary>
        public static void SetCurrentCaches(INLanguageResourcePoolProvider resourceProvider, Dictionary<string, Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem>> nativeResourceCache, Dictionary<string, List<LanguageTypeEnum>> assemblyList)
        {
            _resourceProvider = resourceProvider;
            _nativeResourceCache = nativeResourceCache;

            // Each name must load in this process: Assembly.Load throws otherwise, after the
            // provider and cache above are already set.
            _initializedAssemblyList = assemblyList.ToDictionary(key => Assembly.Load(key.Key), key => key.Value);
        }

        #endregion

        #region existing methods
        /// <summary>
        /// Bu metot ile Envoriment tarafından resource cache e localization için kullanılacak Context set edilir.
        /// Ve Multi language sorunsalı çözülür.
        /// </summary>
        public static void SetLanguageContext(ILanguageContext context)
        {
            // Only forwards to NLanguageResourceManager; the context chosen here decides the
            // language used whenever callers pass none.
            NLanguageResourceManager.SetLanguageContext(context);
        }

        public static ILanguageContext GetLanguageContext()
        {
            return NLanguageResourceManager.GetLanguageContext();
        }

        /// <summary>
        /// Refreshes the custom items of the current bucket from the database without scanning
        /// assemblies again; with no provider set, ResPoolProviderNotInitialized is thrown.
        /// </summary>
        public static void ReInitialize()
        {
            CheckForInitialization();

            // The current bucket's custom items are dropped before the rows are read again, so
            // that what the database no longer holds no longer wins; no key is left without items.
            lock (_nativeResourceCacheLock)
            {
                Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem> innerCache = null;

                // Only the current app, version and tenant bucket is touched; custom items in
                // other buckets stay.
                if (_nativeResourceCache.TryGetValue(GetAppVerTenantKey(), out innerCache))
                {
                    foreach (var langItem in innerCache.Values)
                    {
                        foreach (var key in langItem.Translations.Keys.ToList())
                        {
                            // The RemoveAll count guards the removal: [custom, native] becomes
                            // [native] and stays, [custom] becomes empty and its key goes, and a
                            // key with no custom item is left alone.
                            if (langItem.Translations[key].RemoveAll(t => t.IsCustomResource) > 0 && langItem.Translations[key].Count == 0)
                                langItem.Translations.Remove(key);
                        }
                    }
                }
            }

            // Without a connection string this adds nothing, so the bucket is left with resource
            // texts only.
            LoadCustomResourcesFromDb();
        }

        /// <summary>
        /// Bu metot request level olacak providerlar üzerinden çalıştırılmalı
        /// </summary>
        public static void Initialize(INLanguageResourcePoolProvider langResourceProvider)
        {
            // The field is static, so calling Initialize again with another provider replaces the
            // one every later call uses.
            _resourceProvider = langResourceProvider;

            // Assemblies already loaded are skipped below, so a provider whose app, version or
            // tenant has no bucket yet gets their resource texts in its bucket here.
            bool hasBucket;
            lock (_nativeResourceCacheLock)
                hasBucket = _nativeResourceCache.ContainsKey(GetAppVerTenantKey());

            if (!hasBucket)
            {
                lock (_initializedAssemblyListLock)
                {
                    // Only assemblies with a language list are scanned again, since a null list
                    // means no resource enum types. Their texts go in with the provider's app
                    // type, not any app type an extension was first loaded with.
                    foreach (var loadedAssembly in _initializedAssemblyList.Where(t => t.Value != null).Select(t => t.Key))
                        LoadResourcesFromAssemblyInfo(loadedAssembly, out _);
                }
            }

            //önce native nlanguageresourceattribute'ler initialize edilmeli.
            LoadResourceAssemblies();

            // Extension assemblies are scanned with the app type the provider pairs with each; one
            // already scanned above keeps the provider's app type, since LoadAssembly skips it.
            NLanguageResourceAssemblyInfo[] extResources = _resourceProvider.GetExtensionResources();

            // A null array means no extensions.
            if(extResources != null)
            {
                foreach(var item in extResources)
                {
                    LoadAssembly(item.AssemblyData, item.AppType);
                }
            }

            // Custom rows are read last; PutResourceItemToNativeCache puts each at the head of its
            // key's list whatever the order of loading.
            LoadCustomResourcesFromDb();
        }

        /// <summary>
        /// Specific bir key türüne göre resource pool'da bulunan tüm çeviriler listelenir. Bu çevirilerden custom
        /// olanlar varsa onların da tam bilgileri çekilir.
        /// </summary>
        public static List<NLanguageResourcePoolItem> GetResourcePoolTranslations(this System.Enum key, LanguageTypeEnum? langType = null)
        {
            // Throws when no provider is set; the language defaults to the context's current one.
            CheckForInitialization();

            if (langType == null)
                langType = NLanguageResourceManager.GetLanguageContext().GetCurrentLanguage();

            // Scanning the key's own assembly first makes its texts present even if it was loaded
            // after Initialize.
            LoadAssembly(key.GetType().Assembly);

            // Unlike translation, this searches every bucket, so the result may hold one entry per
            // app, version and tenant; within each bucket, custom items replace the resource
            // texts.
            return InnerTranslate(key.ToString(), langType.Value, true);
        }

        /// <summary>
        /// Tüm keyleri tenantId ve appType'tan bağımız olmadan listelemek için bu metot kullanılıyor.
        /// </summary>
        public static List<string> GetResourcePoolKeys(bool retrieveOnlyCustomResources = false, LanguageTypeEnum? langType = null)
        {
            // Lists keys of the current bucket only, in all languages or in langType, after
            // scanning the provider's own assembly.
            CheckForInitialization();

            LoadAssembly(_resourceProvider.GetType().Assembly);

            Dictionary<string, string> tempList = new Dictionary<string, string>();

            Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem> innerCache = null;

            // Read under the lock, since other threads may be adding to the cache.
            lock (_nativeResourceCacheLock)
            {
                if (_nativeResourceCache.TryGetValue(GetAppVerTenantKey(), out innerCache))
                {
                    if (langType == null)
                    {
                        foreach (var innerCacheItem in innerCache)
                        {
                            foreach (var innerLangCacheItem in innerCacheItem.Value.Translations)
                            {
                                // Only the list's first item is checked; a key present in several
                                // languages is collected once, since tempList's keys are unique.
                                NLanguageResourcePoolItem resourceItem = innerLangCacheItem.Value.FirstOrDefault();

                                if (retrieveOnlyCustomResources)
                                {
                                    if (resourceItem.IsCustomResource)
                                    {
                                        tempList.AddOrUpdate(resourceItem.Key, resourceItem.Key);
                                    }
                                }
                                else
                                {
                                    tempList.AddOrUpdate(resourceItem.Key, resourceItem.Key);
                                }
                            }
                        }
                    }
                    else
                    {
                        NLanguageResourcePoolLangItem langItem = null;

                        if (innerCache.TryGetValue(langType.Value, out langItem))
                        {
                            foreach (var innerLangItem in langItem.Translations)
                            {
                                NLanguageResourcePoolItem resourceItem = innerLangItem.Value.FirstOrDefault();

                                if (retrieveOnlyCustomResources)
                                {
                                    if (resourceItem.IsCustomResource)
                                    {
                                        tempList.AddOrUpdate(resourceItem.Key, resourceItem.Key);
                                    }
                                }
                                else
                                {
                                    tempList.AddOrUpdate(resourceItem.Key, resourceItem.Key);
                                }
                            }
                        }
                    }
                }
            }

            // The order follows the dictionary's enumeration; no sorting is done.
            return tempList.Select(t => t.Key).ToList();
        }

        /// <summary>
        /// Invoked by resource extension methods, cache'i kontrol ederek türlerine göre listeleme yapıyor
        /// </summary>
        public static string TranslateFromResourcePool(Assembly resourceAssembly, string key, LanguageTypeEnum? langType = null)
        {
            if (langType == null)
                langType = NLanguageResourceManager.GetLanguageContext().GetCurrentLanguage();

            // When resourceAssembly is not assigned, the assembly this code runs in is used.
            Assembly curAsm = resourceAssembly.Assigned() ? resourceAssembly : Assembly.GetExecutingAssembly();

            LoadAssembly(curAsm); //private methodlardan birisi çalıştığı için assembly bilgisi kesin geliyor

            // The lookup runs after LoadAssembly, so the first call for an assembly already sees
            // its texts.
            List<NLanguageResourcePoolItem> resourceItems = InnerTranslate(key, langType.Value);

            // An empty list means no bucket, language or key matched, and the caller gets [?].
            if (resourceItems != null && resourceItems.Count > 0)
            {
                var currentAsmFullName = curAsm.FullName; 

                //include custom
                NLanguageResourcePoolItem resourceStr = resourceItems.Where(t => t.IsCustomResource).FirstOrDefault();

                //include native
                resourceStr = resourceStr.NotAssigned() ? resourceItems.Where(t => t.SourceAssemblyFullName == currentAsmFullName).FirstOrDefault() : resourceStr;

                //if there is not a native resource item on current assembly, take first of all
                resourceStr = resourceStr.NotAssigned() ? resourceItems[0] : resourceStr;

                // Pick order: a custom item, then the text from the caller's assembly, then the
                // first item; e.g. items [A-native, B-native] asked for from B give B's text, and
                // asked for from C give A's.
                return resourceStr.Translation;
            }
            
            // [?] marks a key with no cached item at all; a cached null translation is returned as
            // null instead.
            return "[?]";
        }

        /// <summary>
        /// Invoked by generated enum extension methods, cache'i kontrol ederek enum metadatalarıyla listeleme yapıyor
        /// </summary>
        public static string TranslateFromResourcePool(this System.Enum key, LanguageTypeEnum? langType = null)
        {
            // Without a provider the pool is skipped: a trace message is logged, built only when
            // its Lazy is read, and the text comes from NLanguageResource directly.
            if (CheckForInitialization(false) == false)
            {
                NSingleton<NTrace>.Instance().Info(new Lazy<string>(() => { return new ResPoolProviderNotInitialized().Message; }), false);
                return NLanguageResource.Translate(key);
            }

            // The enum's name is the key, and its declaring assembly picks the preferred resource
            // text.
            return TranslateFromResourcePool(key.GetType().Assembly, key.ToString(), langType);
        }

        public static List<NLanguageResourcePoolItem> GetCustomResourcesFromDb()
        {
            // Reads the customization rows of the provider's app type, version and tenant; the
            // connection string is required here, unlike in LoadCustomResourcesFromDb, which
            // returns quietly without one.
            CheckForInitialization();

            if (_resourceProvider.GetConnectionString().NotAssigned())
                throw new Exception("Connection string must be provided by ResourceProvider");

            // Rows have no assembly of their own, so each item is tagged with the provider's
            // assembly name.
            string thisAsmFullName = _resourceProvider.GetType().Assembly.FullName;

            List<NLanguageResourcePoolItem> list = new List<NLanguageResourcePoolItem>();

            using (SqlConnection conn = new SqlConnection(_resourceProvider.GetConnectionString()))
            {
                conn.Open();

                using (var cmd = new SqlCommand("select * from LANGRESOURCECUSTOMIZATION where APPTYPE = @appType and VERSION = @version and TENANTID = @tenantId", conn))
                {
                    cmd.Parameters.Add(new SqlParameter("@appType", _resourceProvider.GetAppType()));
                    cmd.Parameters.Add(new SqlParameter("@version", _resourceProvider.GetAppVersion()));
                    // With no tenant, DBNull is sent: a null value would count as not supplied.
                    cmd.Parameters.Add(new SqlParameter("@tenantId", (object)_resourceProvider.GetTenantId() ?? DBNull.Value));

                    var rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        // IsCustomResource stays false here; PutResourceItemToCache sets it when
                        // the row's tenant id has a value.
                        NLanguageResourcePoolItem item = new NLanguageResourcePoolItem();

                        item.AppType = (string)rdr["APPTYPE"];
                        item.Id = (int)rdr["ID"];
                        item.Key = (string)rdr["TRANSLATIONKEY"];
                        item.LangType = (LanguageTypeEnum)rdr["LANGTYPE"];
                        item.Translation = (string)rdr["TRANSLATION"];
                        item.Version = (decimal)rdr["VERSION"];
                        item.TenantId = (Guid?)rdr["TENANTID"];
                        item.SourceAssemblyFullName = thisAsmFullName;

                        list.Add(item);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Deletes rows by id only, with no app, version or tenant filter; the cache is not
        /// changed, so ReInitialize is needed to drop removed texts from it.
        /// </summary>
        public static void RemoveCustomResourcesFromDb(int[] customResourceIds)
        {
            CheckForInitialization();

            if (_resourceProvider.GetConnectionString().NotAssigned())
                throw new Exception("Connection string must be provided by ResourceProvider");

            // An empty array removes nothing; its "IN ()" would be rejected by SQL Server.
            if (customResourceIds.Length == 0)
                return;

            using (SqlConnection conn = new SqlConnection(_resourceProvider.GetConnectionString()))
            {
                conn.Open();

                // Each id gets its own parameter name, such as "@id0,@id1" for two ids.
                var ids = string.Join(",", customResourceIds.Select((id, index) => "@id" + index));

                // The statement text holds only parameter names, never the ids themselves.
                using (var cmd = new SqlCommand("DELETE from LANGRESOURCECUSTOMIZATION WHERE ID IN ("+ids+")", conn))
                {
                    for (int i = 0; i < customResourceIds.Length; i++)
                        cmd.Parameters.AddWithValue("@id" + i, customResourceIds[i]);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates each row matched by key, language, app type, version and tenant, one statement
        /// per item over one open connection; the cache is not changed.
        /// </summary>
        public static void UpdateCustomResourcesOnDb(List<NLanguageResourcePoolItem> customResourceList, bool useProviderInfo = true)
        {
            CheckForInitialization();

            using (SqlConnection conn = new SqlConnection(_resourceProvider.GetConnectionString()))
            {
                conn.Open();

                foreach (var customResourceItem in customResourceList)
                {
                    string command = @"UPDATE LANGRESOURCECUSTOMIZATION SET TRANSLATION = @TRANSLATION WHERE 
                                     TRANSLATIONKEY = @TRANSLATIONKEY AND LANGTYPE = @LANGTYPE AND APPTYPE = @APPTYPE 
                                     AND VERSION = @VERSION AND TENANTID = @TENANTID";

                    using (SqlCommand sqlCommand = new SqlCommand(command))
                    {
                        // With useProviderInfo the provider's app type, version and tenant are
                        // used, and the item's own AppType, Version and TenantId are ignored.
                        var appType = useProviderInfo == true ? _resourceProvider.GetAppType() : customResourceItem.AppType;
                        var version = useProviderInfo == true ? _resourceProvider.GetAppVersion() : customResourceItem.Version;
                        var tenantId = useProviderInfo == true ? _resourceProvider.GetTenantId() : customResourceItem.TenantId;

                        sqlCommand.CommandType = System.Data.CommandType.Text;
                        sqlCommand.Connection = conn;

                        sqlCommand.Parameters.AddWithValue("@TRANSLATIONKEY", customResourceItem.Key);
                        // The language goes as its integer value, matching how
                        // GetCustomResourcesFromDb casts it back.
                        sqlCommand.Parameters.AddWithValue("@LANGTYPE", (int)customResourceItem.LangType);
                        sqlCommand.Parameters.AddWithValue("@APPTYPE", appType);
                        sqlCommand.Parameters.AddWithValue("@VERSION", version);
                        sqlCommand.Parameters.AddWithValue("@TENANTID", tenantId);

                        sqlCommand.Parameters.AddWithValue("@TRANSLATION", customResourceItem.Translation);

                        sqlCommand.ExecuteNonQuery();
                    }

                }
            }
        }

        /// <summary>
        /// Inserts one row per item over one open connection; the id is left to the database, and
        /// the cache gains nothing until ReInitialize or Initialize runs.
        /// </summary>
        public static void AddCustomResourcesToDb(List<NLanguageResourcePoolItem> customResourceList, bool useProviderInfo = true)
        {
            CheckForInitialization();

            using (SqlConnection conn = new SqlConnection(_resourceProvider.GetConnectionString()))
            {
                conn.Open();

                foreach (var customResourceItem in customResourceList)
                {
                    string command = @"INSERT INTO LANGRESOURCECUSTOMIZATION (TRANSLATIONKEY, LANGTYPE, APPTYPE, VERSION,
                                     TENANTID, TRANSLATION) VALUES (@TRANSLATIONKEY, @LANGTYPE, @APPTYPE, 
                                     @VERSION, @TENANTID, @TRANSLATION)";

                    using (SqlCommand sqlCommand = new SqlCommand(command))
                    {
                        // Same choice as in UpdateCustomResourcesOnDb: the provider's values win
                        // unless useProviderInfo is false.
                        var appType = useProviderInfo == true ? _resourceProvider.GetAppType() : customResourceItem.AppType;
                        var version = useProviderInfo == true ? _resourceProvider.GetAppVersion() : customResourceItem.Version;
                        var tenantId = useProviderInfo == true ? _resourceProvider.GetTenantId() : customResourceItem.TenantId;

                        sqlCommand.CommandType = System.Data.CommandType.Text;
                        sqlCommand.Connection = conn;

                        sqlCommand.Parameters.AddWithValue("@TRANSLATIONKEY", customResourceItem.Key);
                        sqlCommand.Parameters.AddWithValue("@LANGTYPE", (int)customResourceItem.LangType);
                        sqlCommand.Parameters.AddWithValue("@APPTYPE", appType);
                        sqlCommand.Parameters.AddWithValue("@VERSION", version);
                        sqlCommand.Parameters.AddWithValue("@TENANTID", tenantId);

                        sqlCommand.Parameters.AddWithValue("@TRANSLATION", customResourceItem.Translation);

                        sqlCommand.ExecuteNonQuery();
                    }

                }
            }
        }

        /// <summary>
        /// The error code text from ErrorCodeResMapper is appended right after the translation,
        /// with no separator added here.
        /// </summary>
        public static string TranslateWithErrCode(this System.Enum key, bool showErrorParanthesis = true)
        {
            return TranslateFromResourcePool(key) + ((showErrorParanthesis) ? ErrorCodeResMapper.GetErrorCodeString(key, true) : String.Empty);
        }

        /// <summary>
        /// Nothing is translated until Value is read, so the language context current at that time
        /// applies.
        /// </summary>
        public static Lazy<string> TranslateLazy(this System.Enum lang, bool showErrCodeIfExists = true, params object[] args)
        {
            // Without arguments the text is not passed through string.Format, so braces in it stay
            // as they are; with arguments, a text "Item {0}" and args [5] give "Item 5" followed
            // by any error code text.
            if (args.NotAssigned() || args.Length == 0)
                return new Lazy<string>(() => { return lang.TranslateWithErrCode(showErrCodeIfExists); });

            return new Lazy<string>(() => { return string.Format(lang.TranslateWithErrCode(showErrCodeIfExists), args); });
        }


        /// <summary>
        /// Without a provider every language is reported as available.
        /// </summary>
        public static bool IsLanguageAvailable(LanguageTypeEnum langType, Assembly assembly = null)
        {
            if (CheckForInitialization(false) == false)
                return true;

            // An assembly that is already loaded is answered from its own language list; otherwise
            // the answer depends on whether the current cache bucket has that language at all.
            // Both are read under their locks, since other threads may be adding to them.
            lock (_initializedAssemblyListLock)
            {
                // An assembly scanned with no resource enum types has a null list and answers
                // false for every language.
                if (assembly.Assigned() && _initializedAssemblyList.ContainsKey(assembly))
                {
                    List<LanguageTypeEnum> availableLangs = _initializedAssemblyList[assembly];

                    return availableLangs.Assigned() && availableLangs.Contains(langType);
                }
            }

            // An unscanned or unassigned assembly falls through to here; the bucket answers true
            // if any key was cached in that language.
            string appVerTenKey = GetAppVerTenantKey();
            Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem> innerCache = null;

            lock (_nativeResourceCacheLock)
            {
                if (_nativeResourceCache.TryGetValue(appVerTenKey, out innerCache))
                {
                    if (innerCache.ContainsKey(langType))
                        return true;

                    return false;
                }
                else
                    return false;
            }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// The appType applies only on the first scan: a later call for the same assembly with
        /// another app type changes nothing. The entry is added even with a null language list; if
        /// the scan throws, no entry is added and the next call scans again.
        /// </summary>
        private static void LoadAssembly(Assembly currAsm, string appType = null)
        {
            // The check runs under the lock, since another thread may be adding to the list; it
            // also stops two threads loading the same assembly twice.
            lock (_initializedAssemblyListLock)
            {
                if (!_initializedAssemblyList.ContainsKey(currAsm))
                {
                    List<LanguageTypeEnum> langs = null;

                    LoadResourcesFromAssemblyInfo(currAsm, out langs, appType);

                    _initializedAssemblyList.Add(currAsm, langs);
                }
            }
        }


        private static void LoadResourceAssemblies()
        {
            // Only assemblies loaded at this moment are scanned; later ones come in through the
            // LoadAssembly calls of the lookup methods.
            var currentDomain = AppDomain.CurrentDomain;

            Assembly[] assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                LoadAssembly(assembly);
            }
        }

        /// <summary>
        /// Returns a fresh list, empty when nothing matches and never null; with
        /// getAllAppsResources the per-bucket results are joined, e.g. two buckets with one text
        /// each give two items.
        /// </summary>
        private static List<NLanguageResourcePoolItem> InnerTranslate(string key, LanguageTypeEnum langType, bool getAllAppsResources = false)
        {
            // Writers change the cache under its lock, so it is read under the lock too.
            lock (_nativeResourceCacheLock)
            {
                if (getAllAppsResources)
                {
                    List<NLanguageResourcePoolItem> allResourceItem = new List<NLanguageResourcePoolItem>();

                    foreach (var appResource in _nativeResourceCache)
                    {
                        allResourceItem.AddRange(GetResourcesOfThatKey(key, langType, appResource.Key));
                    }

                    return allResourceItem;
                }
                else
                {
                    string appVerTenKey = GetAppVerTenantKey();

                    return GetResourcesOfThatKey(key, langType, appVerTenKey);
                }
            }
        }

        /// <summary>
        /// Its only caller holds _nativeResourceCacheLock; custom items, when the key has any, hide
        /// the resource texts, e.g. [C, A-native] returns [C].
        /// </summary>
        private static List<NLanguageResourcePoolItem> GetResourcesOfThatKey(string key, LanguageTypeEnum langType, string appKey)
        {
            Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem> innerCache = null;

            if (_nativeResourceCache.TryGetValue(appKey, out innerCache))
            {
                NLanguageResourcePoolLangItem langCacheItem = null;

                if (innerCache.TryGetValue(langType, out langCacheItem))
                {
                    List<NLanguageResourcePoolItem> resourceItems = null;

                    if (langCacheItem.Translations.TryGetValue(key, out resourceItems))
                    {
                        List<NLanguageResourcePoolItem> customResourceItems = resourceItems.Where(t => t.IsCustomResource).ToList();

                        // A copy, because the cached list may change once the lock is released.
                        if (customResourceItems.Count > 0)
                            return customResourceItems;
                        else
                            return resourceItems.ToList();
                    }
                }
            }

            return new List<NLanguageResourcePoolItem>();
        }

        /// <summary>
        /// Needs a provider to be set; e.g. app type Sales, version 1.5 and no tenant give
        /// Sales_1.5_0, and an unassigned app type becomes BaseApp. The comma replace keeps the key
        /// the same under cultures that write 1,5.
        /// </summary>
        private static string GetAppVerTenantKey()
        {
            string appKey = _resourceProvider.GetAppType();
            decimal appVer = _resourceProvider.GetAppVersion();
            Guid? tenantId = _resourceProvider.GetTenantId();

            return (appKey.Assigned() ? appKey : "BaseApp") + "_" + appVer.ToString().Replace(",", ".") + "_" + (tenantId.Assigned() ? tenantId.ToString() : "0");
        }

        /// <summary>
        /// Failures are written to the console and swallowed, so Initialize and ReInitialize still
        /// complete, without custom items, when the database can't be read.
        /// </summary>
        private static void LoadCustomResourcesFromDb()
        {
            if (_resourceProvider.GetConnectionString().NotAssigned())
            {
                return;
            }

            try
            {

                List<NLanguageResourcePoolItem> customResources = GetCustomResourcesFromDb();

                if (customResources != null)
                {
                    foreach (var customRes in customResources)
                    {
                        PutResourceItemToCache(customRes);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error initializing custom resources.." + Environment.NewLine + ex.GetExceptionMessageWithStackTrace());
            }

        }


        /// <summary>
        /// Binds every enum type listed by the assembly's NResourceEnumTypesAttribute instances;
        /// availableLanguages stays null when none are listed, and languages {a, b} and {b, c} of
        /// two types give {a, b, c}.
        /// </summary>
        private static void LoadResourcesFromAssemblyInfo(Assembly assembly, out List<LanguageTypeEnum> availableLanguages, string appType = null)
        {
            object[] resourceAssemblyAttributes = assembly.GetCustomAttributes(typeof(NResourceEnumTypesAttribute), false);

            availableLanguages = null;

            foreach (NResourceEnumTypesAttribute resourceAttrib in resourceAssemblyAttributes)
            {
                foreach (Type resType in resourceAttrib.ResourceTypes)
                {
                    // The assembly's languages are those of all its resource enum types together.
                    BindTypeResxDataToCache(appType, assembly, resType, out List<LanguageTypeEnum> typeLanguages);
                    availableLanguages = (availableLanguages ?? new List<LanguageTypeEnum>()).Union(typeLanguages).ToList();
                }
            }
        }

        /// <summary>
        /// Every enum type must carry NLanguageResourceAttribute naming its resx class, else
        /// ArgumentNullException is thrown; the class is found by full name inside the scanned
        /// assembly, and that full name is the ResourceManager base name.
        /// </summary>
        private static void BindTypeResxDataToCache(string appType, Assembly assemblyInfo, Type enumType, out List<LanguageTypeEnum> availableLanguages)
        {
            var langResourceAttribute = enumType.GetCustomAttribute(typeof(NLanguageResourceAttribute), false);

            if (langResourceAttribute == null)
            {
                throw new ArgumentNullException(String.Format("Hata: {0} enum'ı için NLanguageResourceAttribute 'u kullanılarak bir adet resource dosyası tanımlanmalıdır.", enumType.ToString()));
            }

            Type resxType = ((NLanguageResourceAttribute)langResourceAttribute).Type;

            Type assemblyType = assemblyInfo.GetType(resxType.FullName);

            ResourceManager resourceManager = new ResourceManager(assemblyType.FullName, assemblyType.Assembly);

            Array enumValues = Enum.GetValues(enumType);
            Array langTypes = Enum.GetValues(typeof(LanguageTypeEnum));

            availableLanguages = new List<LanguageTypeEnum>();

            // tryParents is false, so a language counts only if its own culture has a resource
            // set, not one found through fallback to a parent or to the neutral resources.
            foreach (LanguageTypeEnum langType in langTypes)
            {
                var ci = langType.ToCultureInfo();

                var resourceSet = resourceManager.GetResourceSet(ci, true, false);

                if (resourceSet.Assigned())
                    availableLanguages.Add(langType);
            }

            // Every enum value is cached in every language, available or not; GetString falls back
            // through parent cultures, so a missing culture gets the neutral text, or null when
            // the value has no entry. An enum with 3 values and 2 languages gives 6 items.
            foreach (object enumValue in enumValues)
            {
                foreach (LanguageTypeEnum langType in langTypes)
                {
                    var ci = langType.ToCultureInfo();

                    var resourceKey = enumValue.ToString();

                    string translated = resourceManager.GetString(resourceKey, ci);

                    // No tenant id is set, so these items enter as resource texts; their bucket is
                    // the provider's current one, whatever AppType says.
                    PutResourceItemToCache(new NLanguageResourcePoolItem()
                    {
                        AppType = appType == null ? _resourceProvider.GetAppType() : appType,
                        Key = resourceKey,
                        LangType = langType,
                        Translation = translated,
                        Version = _resourceProvider.GetAppVersion(),
                        SourceAssemblyFullName = assemblyInfo.FullName
                    });
                }
            }
        }

        /// <summary>
        /// An item with a tenant id is marked custom before storing; one without is stored
        /// unchanged.
        /// </summary>
        private static void PutResourceItemToCache(NLanguageResourcePoolItem newResItem)
        {
            if (newResItem.TenantId.HasValue == true)
            {
                PutResourceItemToCustomCache(newResItem);
                return;
            }

            PutResourceItemToNativeCache(newResItem);
        }

        private static void PutResourceItemToCustomCache(NLanguageResourcePoolItem newResItem)
        {
            newResItem.IsCustomResource = true;

            PutResourceItemToNativeCache(newResItem);
        }

        /// <summary>
        /// Stores into the current bucket, creating bucket, language holder and key list as needed;
        /// the bucket key is read before the lock, from the provider as it is then.
        /// </summary>
        private static void PutResourceItemToNativeCache(NLanguageResourcePoolItem newResItem)
        {
            string appVerTenKey = GetAppVerTenantKey();

            lock (_nativeResourceCacheLock)
            {
                Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem> innerCache = null;

                if (_nativeResourceCache.TryGetValue(appVerTenKey, out innerCache))
                {
                    NLanguageResourcePoolLangItem langItem = null;

                    if (innerCache.TryGetValue(newResItem.LangType, out langItem))
                    {
                        List<NLanguageResourcePoolItem> resourceItem = null;

                        if (langItem.Translations.TryGetValue(newResItem.Key, out resourceItem))
                        {
                            // Every entry in this list has the same key and language; the newest
                            // item replaces only the earlier one from its own source: a custom item
                            // another custom item, a resource text the one from the same assembly.
                            // A custom item goes first, where GetResourcePoolKeys looks for it.
                            resourceItem.RemoveAll((t) => t.IsCustomResource == newResItem.IsCustomResource && (t.IsCustomResource || t.SourceAssemblyFullName == newResItem.SourceAssemblyFullName));
                            // e.g. [A-native] plus custom C gives [C, A-native]; a newer A text
                            // then gives [C, A-new], and a B text gives [C, A-new, B-native].
                            resourceItem.Insert(newResItem.IsCustomResource ? 0 : resourceItem.Count, newResItem);
                        }
                        else
                        {
                            resourceItem = new List<NLanguageResourcePoolItem>();
                            resourceItem.Add(newResItem);

                            langItem.Translations.Add(newResItem.Key, resourceItem);
                        }
                    }
                    else
                    {
                        langItem = new NLanguageResourcePoolLangItem(newResItem.LangType);
                        List<NLanguageResourcePoolItem> resourceItem = new List<NLanguageResourcePoolItem>();
                        resourceItem.Add(newResItem);

                        langItem.Translations.Add(newResItem.Key, resourceItem);

                        innerCache.Add(newResItem.LangType, langItem);
                    }
                }
                else
                {
                    innerCache = new Dictionary<LanguageTypeEnum, NLanguageResourcePoolLangItem>();
                    NLanguageResourcePoolLangItem langItem = new NLanguageResourcePoolLangItem(newResItem.LangType);
                    List<NLanguageResourcePoolItem> resourceItem = new List<NLanguageResourcePoolItem>();
                    resourceItem.Add(newResItem);

                    langItem.Translations.Add(newResItem.Key, resourceItem);

                    innerCache.Add(newResItem.LangType, langItem);

                    _nativeResourceCache.Add(appVerTenKey, innerCache);
                }
            }
        }

        /// <summary>
        /// Reachable from the rest of this assembly; with throwException false it returns false
        /// instead of throwing ResPoolProviderNotInitialized.
        /// </summary>
        internal static bool CheckForInitialization(bool throwException = true)
        {
            if (_resourceProvider == null)
            {
                if (throwException == true)
                    throw new ResPoolProviderNotInitialized();

                return false;
            }

            return true;
        }

        #endregion
    }
}
