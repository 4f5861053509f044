/*
 * Shapes of the resource pool cache: a language holder maps each translation key to its list of
 * items, and each item is one translated text with its app type, version, tenant and source
 * assembly. Both are marked serializable.
 */
using System;
using System.Collections.Generic;

namespace ZENMETRA.Common.Localization.ResourcePool
{
    [Serializable]
    public class NLanguageResourcePoolLangItem
    {
        public Dictionary<string, List<NLanguageResourcePoolItem>> Translations { get; private set; }
        public LanguageTypeEnum Language { get; private set; }

        public NLanguageResourcePoolLangItem(LanguageTypeEnum lang)
        {
            this.Language = lang;
            this.Translations = new Dictionary<string, List<NLanguageResourcePoolItem>>();
        }
    }

    [Serializable]
    public class NLanguageResourcePoolItem
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string AppType { get; set; }
        public decimal? Version { get; set; }
        public LanguageTypeEnum LangType { get; set; }
        public Guid? TenantId { get; set; }
        public string Translation { get; set; }

        public bool IsCustomResource { get; set; }

        public string SourceAssemblyFullName { get; set; }

        public NLanguageResourcePoolItem()
        {
            // Items start as resource texts; the pool manager marks them custom when they carry a
            // tenant id.
            IsCustomResource = false;
        }
    }
}
