using System.Resources;
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.Localization.Resource;

// Turkish is the base resource set (see LanguageTypeEnum).
[assembly: NeutralResourcesLanguage("tr-TR")]
[assembly: NResourceEnumTypes(typeof(ResourceEnum))]
