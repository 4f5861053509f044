// A short console program that uses ZENMETRA.Common as an application does.
using System;
using System.IO;
using ZENMETRA.Common.Localization.Resource;
using ZENMETRA.Common.Localization.ResourcePool;
using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;
using ZENMETRA.Common.Utils.Settings;

namespace ZENMETRA.Common.Example
{
    public class ExampleSettings : NSettingsBase
    {
        [NSetting(SerializeName = "example.port")]
        public int Port { get; set; }
    }

    /// <summary>
    /// Supplies no extension resources, tenant or connection string, and only a fixed app type and
    /// version.
    /// </summary>
    public class ExamplePoolProvider : INLanguageResourcePoolProvider
    {
        public NLanguageResourceAssemblyInfo[] GetExtensionResources() => null;
        public string GetAppType() => "Example";
        public decimal GetAppVersion() => 1.0m;
        public Guid? GetTenantId() => null;
        public string GetConnectionString() => null;
    }

    public static class Program
    {
        public static void Main()
        {
            // The pool is initialized first because the Info message below is translated from it.
            NLanguageResourcePoolManager.Initialize(new ExamplePoolProvider());

            NTrace.TraceSettings = new NTraceSettings { TraceLevel = NTraceLevel.Info, EnableConsoleLog = true, EnableEventLog = false };
            // Trace settings are assigned before Configure is called, so the tracer starts with
            // console output only and Info as its level.
            NTrace.Instance().Configure();
            NTrace.Instance().Info(ResourceEnum.TraceSettings.TranslateFromResourcePool());

            var file = Path.Combine(Path.GetTempPath(), "zenmetra-example.config");
            // The serializer is bound to ExampleSettings and one temp file, so the settings it
            // writes are the ones it reads back.
            var serializer = new NAppConfigSettingSerializer(typeof(ExampleSettings), file);
            serializer.Serialize(new ExampleSettings { Port = 8080 });
            // Deserialize returns an object, so it is cast back. With the value written above, the
            // program prints "Port read back: 8080".
            var loaded = (ExampleSettings)serializer.Deserialize();
            Console.WriteLine("Port read back: " + loaded.Port);
        }
    }
}
