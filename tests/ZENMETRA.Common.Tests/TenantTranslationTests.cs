using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Xunit;
using ZENMETRA.Common.Localization;
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Localization.ResourcePool;

namespace ZENMETRA.Common.Tests
{
    public class TenantTranslationTests
    {
        private static TestPoolProvider ProviderWithDatabase(bool createTable)
        {
            var file = Path.Combine(TraceHelper.NewFolder(), "tenant.db");
            var provider = new TestPoolProvider { ConnectionString = "Data Source=" + file };
            using (var connection = new SqliteConnection(provider.ConnectionString))
            {
                connection.Open();
                if (createTable)
                    new SqliteCommand(@"CREATE TABLE LANGRESOURCECUSTOMIZATION (ID INTEGER PRIMARY KEY, TRANSLATIONKEY NVARCHAR(256) NOT NULL,
                        LANGTYPE TINYINT NOT NULL, APPTYPE NVARCHAR(128) NOT NULL, VERSION DECIMAL(18,2) NOT NULL,
                        TENANTID UNIQUEIDENTIFIER NOT NULL, TRANSLATION NVARCHAR(4000) NOT NULL)", connection).ExecuteNonQuery();
            }
            return provider;
        }

        [Fact]
        public void TenantTranslationIsAddedReadUpdatedWinsAndIsRemoved()
        {
            var provider = ProviderWithDatabase(true);
            NLanguageResourcePoolManager.Initialize(provider);
            Assert.Equal("SmtpAddr", ResourceEnum.SmtpAddr.TranslateFromResourcePool(LanguageTypeEnum.Turkish));

            NLanguageResourcePoolManager.AddCustomResourcesToDb(new List<NLanguageResourcePoolItem>
            {
                new NLanguageResourcePoolItem { Key = "SmtpAddr", LangType = LanguageTypeEnum.Turkish, Translation = "Posta sunucusu" }
            });
            var stored = NLanguageResourcePoolManager.GetCustomResourcesFromDb().Single();
            Assert.Equal("Posta sunucusu", stored.Translation);
            Assert.Equal(provider.TenantId, stored.TenantId);
            Assert.Equal(provider.Version, stored.Version);

            stored.Translation = "SMTP sunucusu";
            NLanguageResourcePoolManager.UpdateCustomResourcesOnDb(new List<NLanguageResourcePoolItem> { stored });
            NLanguageResourcePoolManager.ReInitialize();
            Assert.Equal("SMTP sunucusu", ResourceEnum.SmtpAddr.TranslateFromResourcePool(LanguageTypeEnum.Turkish));
            Assert.Equal(new[] { "SmtpAddr" }, NLanguageResourcePoolManager.GetResourcePoolKeys(true, LanguageTypeEnum.Turkish));

            NLanguageResourcePoolManager.RemoveCustomResourcesFromDb(new[] { stored.Id });
            Assert.Empty(NLanguageResourcePoolManager.GetCustomResourcesFromDb());
        }

        [Fact]
        public void InitializeGoesOnWithResourceTextsWhenTheDatabaseCannotBeRead()
        {
            NLanguageResourcePoolManager.Initialize(ProviderWithDatabase(false));

            Assert.Equal("Trace Level", ResourceEnum.TraceLevel.TranslateFromResourcePool(LanguageTypeEnum.Turkish));
        }
    }
}
