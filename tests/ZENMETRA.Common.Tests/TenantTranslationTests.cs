/*
 * Checks tenant-specific translations kept in a database file. A custom entry overrides the
 * resource text, can be updated and removed, and is seen only by the tenant that added it.
 * ProviderWithDatabase gives each test its own database and can create the customization table
 * from the SQL script copied next to the test binaries. A change reaches the translations only
 * after ReInitialize, so each database call is followed by one before the check.
 */
extern alias SqlServerStandIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SqlServerStandIn::System.Data.SqlClient;
using Xunit;
using ZENMETRA.Common.Localization;
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Localization.ResourcePool;

namespace ZENMETRA.Common.Tests
{
    public class TenantTranslationTests
    {
        /// <summary>
        /// With createTable false the database has no table, which the second test uses to show
        /// that Initialize still succeeds.
        /// </summary>
        private static TestPoolProvider ProviderWithDatabase(bool createTable)
        {
            var file = Path.Combine(TraceHelper.NewFolder(), "tenant.db");
            // A new TenantId per call keeps tenants apart even when they share a database.
            var provider = new TestPoolProvider { TenantId = Guid.NewGuid(), ConnectionString = "Data Source=" + file };
            if (createTable)
            {
                using (var connection = new SqlConnection(provider.ConnectionString))
                using (var command = new SqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LANGRESOURCECUSTOMIZATION.sql")), connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            return provider;
        }

        [Fact]
        public void TenantTranslationIsAddedWinsIsUpdatedAndRemovedAndStaysWithItsTenant()
        {
            var tenantA = ProviderWithDatabase(true);
            NLanguageResourcePoolManager.Initialize(tenantA);
            // Written under tenantA, the provider the manager was just initialized with.
            NLanguageResourcePoolManager.AddCustomResourcesToDb(new List<NLanguageResourcePoolItem>
            {
                new NLanguageResourcePoolItem { Key = "Port", LangType = LanguageTypeEnum.Turkish, Translation = "Kapı" }
            });
            NLanguageResourcePoolManager.ReInitialize();
            Assert.Equal("Kapı", ResourceEnum.Port.TranslateFromResourcePool(LanguageTypeEnum.Turkish));

            // The stored row carries the tenant id and an Id, which update and remove then use.
            var stored = NLanguageResourcePoolManager.GetCustomResourcesFromDb().Single();
            Assert.Equal(tenantA.TenantId, stored.TenantId);
            stored.Translation = "Bağlantı noktası";
            NLanguageResourcePoolManager.UpdateCustomResourcesOnDb(new List<NLanguageResourcePoolItem> { stored });
            NLanguageResourcePoolManager.ReInitialize();
            Assert.Equal("Bağlantı noktası", ResourceEnum.Port.TranslateFromResourcePool(LanguageTypeEnum.Turkish));
            // With true and Turkish the only key listed is Port, the one custom entry.
            Assert.Equal(new[] { "Port" }, NLanguageResourcePoolManager.GetResourcePoolKeys(true, LanguageTypeEnum.Turkish));

            NLanguageResourcePoolManager.RemoveCustomResourcesFromDb(new[] { stored.Id });
            NLanguageResourcePoolManager.ReInitialize();
            Assert.Empty(NLanguageResourcePoolManager.GetCustomResourcesFromDb());
            // After removal the translation falls back to the resource text "Port".
            Assert.Equal("Port", ResourceEnum.Port.TranslateFromResourcePool(LanguageTypeEnum.Turkish));

            NLanguageResourcePoolManager.AddCustomResourcesToDb(new List<NLanguageResourcePoolItem>
            {
                new NLanguageResourcePoolItem { Key = "Port", LangType = LanguageTypeEnum.Turkish, Translation = "Kapı" }
            });
            // Same database but a different tenant: tenantA's re-added row must not apply here,
            // while built-in keys such as Host remain.
            NLanguageResourcePoolManager.Initialize(new TestPoolProvider { TenantId = Guid.NewGuid(), ConnectionString = tenantA.ConnectionString });
            Assert.Equal("Port", ResourceEnum.Port.TranslateFromResourcePool(LanguageTypeEnum.Turkish));
            Assert.Contains("Host", NLanguageResourcePoolManager.GetResourcePoolKeys());

            // A provider with no tenant id gets no custom rows at all, even though tenantA's row
            // is still stored.
            NLanguageResourcePoolManager.Initialize(new TestPoolProvider { TenantId = null, ConnectionString = tenantA.ConnectionString });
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
