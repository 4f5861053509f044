/*
 * Shared helpers for the tests: a resource pool provider whose answers are public fields the tests
 * can set, a way to capture what NTrace writes to the console, and unique temp folders. Test
 * parallelization is turned off for the whole assembly because the tests share static state, such
 * as the resource pool, NTrace's settings, the console and environment variables.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using ZENMETRA.Common.Localization.ResourcePool;
using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENMETRA.Common.Tests
{
    /// <summary>
    /// The application's resource pool provider, as an application hands it in.
    /// </summary>
    public class TestPoolProvider : INLanguageResourcePoolProvider
    {
        public string AppType = "TestApp";
        public decimal Version = 1.5m;
        /// <summary>
        /// A fixed tenant by default; tests that need isolation assign a new Guid or null.
        /// </summary>
        public Guid? TenantId = new Guid("6f1c2a9e-3b7d-4c55-9a0e-1d2f3a4b5c6d");
        public string ConnectionString = "";

        /// <summary>
        /// No extension resource assemblies are supplied.
        /// </summary>
        public NLanguageResourceAssemblyInfo[] GetExtensionResources() => null;
        public string GetAppType() => AppType;
        public decimal GetAppVersion() => Version;
        public Guid? GetTenantId() => TenantId;
        public string GetConnectionString() => ConnectionString;
    }

    public static class TraceHelper
    {
        /// <summary>
        /// Configures NTrace from the given settings with the console redirected, runs the action
        /// and gives back what was written.
        /// </summary>
        public static string CaptureConsole(NTraceSettings settings, Action action)
        {
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                NTrace.TraceSettings = settings;
                NTrace.Instance().Configure();
                action();
                // Flushing before reading makes sure buffered listeners have written to the
                // redirected console.
                Trace.Flush();
                return writer.ToString();
            }
            finally
            {
                Console.SetOut(previous);
                // Clearing the settings, the condition and the listeners lets the next test
                // configure NTrace from scratch.
                NTrace.TraceSettings = null;
                NTrace.TraceCondition = null;
                Trace.Listeners.Clear();
            }
        }

        /// <summary>
        /// Console on and event log off, so output goes only to the captured writer unless a test
        /// changes these.
        /// </summary>
        public static NTraceSettings Settings(NTraceLevel level) => new NTraceSettings
        {
            TraceLevel = level,
            EnableConsoleLog = true,
            EnableEventLog = false
        };

        public static string NewFolder()
        {
            // A Guid in "N" form makes each folder unique; only this folder is created, not any
            // subfolder below it.
            var folder = Path.Combine(Path.GetTempPath(), "zenmetra-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
