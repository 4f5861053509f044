/*
 * Tests localization through the library's resources: enum texts found through attributes, the
 * marker for missing keys, the Turkish fallback, alias lookups and switching the language context.
 * It also covers the resource pool, project error codes and their checks, culture mapping and
 * Turkish character conversion. The enums at the top are fixtures read through their attributes.
 * Several tests change static state, such as the language context, pool initialization or the
 * thread UI culture, and put it back in finally blocks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;
using ZENMETRA.Common.ErrorRepository;
using ZENMETRA.Common.ErrorRepository.Attributes;
using ZENMETRA.Common.Localization;
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.Localization.Extensions;
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Localization.ResourcePool;

namespace ZENMETRA.Common.Tests
{
    /// <summary>
    /// Binds to the library's Content resource under the alias "zen". The alias test shows the
    /// alias resolves only after a typed lookup through this enum.
    /// </summary>
    [NLanguageResource("ZENMETRA.Common.Localization.Resource.Content", typeof(Content), Alias = "zen")]
    public enum AliasedTexts { Host, Port }

    /// <summary>
    /// An empty type passed as HarbourTexts' resource type.
    /// </summary>
    public class Texts { }
    public class Texts_en { }

    [NLanguageResource("ZENMETRA.Common.Tests.Texts", typeof(Texts), Alias = "texts")]
    public enum HarbourTexts { Port }

    /// <summary>
    /// Tracing gets its display name from a resource key and keeps a literal description. For
    /// Server, the test expects the resource key Host to win over the literal "ignored".
    /// </summary>
    public enum Labels
    {
        [NDisplayName(ResourceEnum.TraceSettings)]
        [NDescription("Plain description")]
        Tracing,
        [NDescription("ignored", ResourceEnum.Host)]
        Server
    }

    /// <summary>
    /// Both values claim code 1, which GetErrorCode must reject.
    /// </summary>
    [NProjectInitials("Dup", typeof(DuplicateCodes))]
    public enum DuplicateCodes
    {
        [NProjectErrorCode(1)] First,
        [NProjectErrorCode(1)] Second
    }

    public enum ZeroCode
    {
        /// <summary>
        /// A code of 0 is expected to throw ArgumentOutOfRangeException.
        /// </summary>
        [NProjectErrorCode(0)] Zero
    }

    public class LocalizationTests
    {
        /// <summary>
        /// Always reports English and ignores SetCurrentLanguage.
        /// </summary>
        private class EnglishContext : ILanguageContext
        {
            public void SetCurrentLanguage(LanguageTypeEnum language) { }
            public LanguageTypeEnum GetCurrentLanguage() => LanguageTypeEnum.English;
        }

        [Fact]
        public void EnumTextsFromResources()
        {
            Assert.Equal("Trace Level", NLanguageResource.Translate(ResourceEnum.TraceLevel));
            Assert.Equal("Trace Settings", Labels.Tracing.TranslateNonLangEnum());
            Assert.Equal("Pусский", LanguageTypeEnum.Russian.GetDisplayName());
            Assert.Equal("Plain description", NDescriptionAttribute.GetDescription(Labels.Tracing));
            Assert.Equal("Host", NDescriptionAttribute.GetDescription(Labels.Server));
            Assert.Equal("Trace", NLanguageResource.Translate(typeof(ResourceEnum), "Trace"));
        }

        [Fact]
        public void MissingTextGivesMarkerAndKeyAndOtherLanguagesFallBackToTurkish()
        {
            // A missing typed key gives "[?]" followed by the key. A request for English falls
            // back to the Turkish text.
            Assert.Equal("[?]NoSuchKey", NLanguageResource.Translate(typeof(ResourceEnum), "NoSuchKey"));
            Assert.Equal("Türkçe", NLanguageResource.Translate(ResourceEnum.Turkish, LanguageTypeEnum.English));
        }

        [Fact]
        public void AliasIsFoundOnlyAfterATypedLookupAndFollowsTheLanguage()
        {
            // Before any typed lookup through AliasedTexts, the alias is unknown and gives an
            // empty string. After one, it resolves, and a missing key under the alias gives "[?]"
            // alone, without the key.
            Assert.Equal(string.Empty, NLanguageResource.Translate("zen", "Port"));
            Assert.Equal("Host", AliasedTexts.Host.Translate());
            Assert.Equal("Port", NLanguageResource.Translate("zen", "Port"));
            Assert.Equal("[?]", NLanguageResource.Translate("zen", "NoSuchKey"));

            Assert.Equal("Liman", HarbourTexts.Port.Translate());
            try
            {
                // With the English context set, the "texts" alias yields the English text instead
                // of the Turkish "Liman". Passing null afterwards restores the default context.
                NLanguageResourceManager.SetLanguageContext(new EnglishContext());
                Assert.Equal("Harbour", NLanguageResource.Translate("texts", "Port"));
            }
            finally
            {
                NLanguageResourceManager.SetLanguageContext(null);
            }
        }

        [Fact]
        public void LanguageContext()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                NLanguageResourceManager.SetLanguageContext(new EnglishContext());
                Assert.Equal(LanguageTypeEnum.English, NLanguageResourcePoolManager.GetLanguageContext().GetCurrentLanguage());
                NLanguageResourceManager.SetLanguageContext(null);

                // A fresh DefaultLanguageContext changes what the manager's context reports, so
                // the language is not held in the instance. The finally block restores the UI
                // culture.
                new DefaultLanguageContext().SetCurrentLanguage(LanguageTypeEnum.Russian);
                Assert.Equal(LanguageTypeEnum.Russian, NLanguageResourceManager.GetLanguageContext().GetCurrentLanguage());
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void ResourcePool()
        {
            var provider = new TestPoolProvider();
            NLanguageResourcePoolManager.Initialize(provider);
            var library = typeof(ResourceEnum).Assembly;

            Assert.Equal("Trace Level", ResourceEnum.TraceLevel.TranslateFromResourcePool());
            Assert.Equal("[?]", NLanguageResourcePoolManager.TranslateFromResourcePool(library, "NoSuchKey"));
            // The argument "Name" is placed into the Turkish required-field sentence.
            Assert.Equal("Name alanı gereklidir.", ResourceEnum.FieldIsRequired.Translate(true, "Name").Value);
            Assert.Contains("TraceLevel", NLanguageResourcePoolManager.GetResourcePoolKeys());
            Assert.Equal("Host", ResourceEnum.Host.GetResourcePoolTranslations(LanguageTypeEnum.Turkish).First().Translation);
            Assert.True(NLanguageResourcePoolManager.IsLanguageAvailable(LanguageTypeEnum.Turkish, library));
            Assert.False(NLanguageResourcePoolManager.IsLanguageAvailable(LanguageTypeEnum.English, library));

            // The caches are read and put back unchanged before ReInitialize. The English request
            // afterwards must still resolve.
            NLanguageResourcePoolManager.GetCurrentCaches(out var cache, out var assemblies);
            NLanguageResourcePoolManager.SetCurrentCaches(provider, cache, assemblies);
            NLanguageResourcePoolManager.ReInitialize();
            Assert.Equal("Port", ResourceEnum.Port.TranslateFromResourcePool(LanguageTypeEnum.English));
        }

        [Fact]
        public void ErrorCodes()
        {
            // The code is the initials "Common", a hyphen and the number padded to four digits.
            // GetErrorCodeString(true) wraps it in a Turkish label and gives empty for a value
            // without a code.
            Assert.Equal("Common-0001", ResourceEnum.TypeInfoNotFound.GetErrorCode());
            Assert.Equal("[Hata kodu: Common-0001]", ResourceEnum.TypeInfoNotFound.GetErrorCodeString(true));
            Assert.Equal(string.Empty, ResourceEnum.Host.GetErrorCodeString(true));
            Assert.Equal("Host", ResourceEnum.Host.TranslateWithErrCode());
            Assert.EndsWith("[Hata kodu: Common-0004]", ResourceEnum.ResourcePoolProviderNotInitialized.TranslateWithErrCode());
            // Padding goes to four digits only: 42 becomes "0042", while 12345 keeps all five
            // digits.
            Assert.Equal("0042", new NProjectErrorCodeAttribute(42).ToString());
            Assert.Equal("12345", new NProjectErrorCodeAttribute(12345).ToString());
        }

        [Fact]
        public void EnumWithDuplicateCodesIsRejected()
        {
            var error = Record.Exception(() => DuplicateCodes.Second.GetErrorCode());

            // The type must be exactly Exception, not a subclass. The last assertion shows that
            // the rejected enums leave other enums' codes working.
            Assert.Equal(typeof(Exception), error.GetType());
            Assert.Contains("DuplicateCodes: 0001[Hata kodu: Common-0003]", error.Message);
            Assert.IsType<ArgumentOutOfRangeException>(Record.Exception(() => ZeroCode.Zero.GetErrorCode()));
            Assert.Equal("Common-0001", ResourceEnum.TypeInfoNotFound.GetErrorCode());
        }

        [Fact]
        public void CulturesAndTurkishText()
        {
            NLanguageResourcePoolManager.Initialize(new TestPoolProvider());

            Assert.Equal("en-US", LanguageTypeEnum.English.ToCultureInfo().Name);
            // A culture with no mapping, such as de-DE, falls back to Turkish.
            Assert.Equal(LanguageTypeEnum.AzeriCyrl, new CultureInfo("az-Cyrl-AZ").CultureInfoToLanguageTypeEnum());
            Assert.Equal(LanguageTypeEnum.Turkish, new CultureInfo("de-DE").CultureInfoToLanguageTypeEnum());
            Assert.Equal("Isik Cagi", "Işık Çağı".ConvertToEnglish());
            Assert.Equal("Isik Cagi", LocalizationExtensions.ReplaceTurkishCharactersWithEnglish("Işık Çağı"));
            // ConvertFromTurkish and ConvertToTurkish are asserted to be inverses on this word.
            Assert.Equal("Iþýk", LocalizationExtensions.ConvertFromTurkish("Işık"));
            Assert.Equal("Işık", LocalizationExtensions.ConvertToTurkish("Iþýk"));
            var turkish = new CultureInfo("tr-TR");
            // Day names are indexed by DayOfWeek, so Sunday is 0, while month names start with
            // January at 0.
            Assert.Equal("Pazartesi", LocalizationExtensions.GetLocalizedDayOfWeeks(turkish)[(int)DayOfWeek.Monday]);
            Assert.Equal("Ocak", LocalizationExtensions.GetLocalizedMonthNames(turkish)[0]);
        }
    }
}
