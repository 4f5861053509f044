/*
 * Checks NTrace output through the console, rotating log files and the event log. Every test goes
 * through TraceHelper.CaptureConsole, which configures NTrace from the given settings, runs the
 * writes and then resets the static state, so settings must be changed before that call. Console
 * lines take the form "Level: text". File tests point NTrace.RootPath at a fresh folder so that
 * relative log paths resolve there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;

namespace ZENMETRA.Common.Tests
{
    public class TracingTests
    {
        /// <summary>
        /// Condition provider that always reports a match with a fixed level, letting a test raise
        /// the effective level after configuration.
        /// </summary>
        private class RaiseTo : INTraceConditionProvider
        {
            private readonly NTraceLevel _level;
            public RaiseTo(NTraceLevel level) => _level = level;
            public NTraceConditionResult ConditionEvaluation() => new NTraceConditionResult(true, _level);
        }

        [Fact]
        public void ConsoleWritesLevelTextAndInnermostExceptionMessage()
        {
            var output = TraceHelper.CaptureConsole(TraceHelper.Settings(NTraceLevel.Info), () =>
            {
                NTrace.Instance().Info("service started");
                NTrace.Instance().Error("call failed", new InvalidOperationException("outer", new TimeoutException("inner cause")));
            });

            // Lines are split and trimmed so that padding or blank lines from the listener do not
            // matter.
            var lines = output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The error with a wrapped exception writes a second Error line holding only the
            // innermost message, not the outer one.
            Assert.Equal(new[] { "Info: service started", "Error: call failed", "Error: inner cause" }, lines.Select(l => l.Trim()));
        }

        [Fact]
        public void ExtraDataFollowsTheText()
        {
            var output = TraceHelper.CaptureConsole(TraceHelper.Settings(NTraceLevel.Warning), () =>
                NTrace.Instance().Warn("disk low", new NTraceExtraData().Add(NTraceExtraData.ExtraDataKeywords.TenantId, 7)));

            // Extra data is appended after the text as key=value.
            Assert.Equal("Warning: disk low TenantId=7", output.Trim());
        }

        [Fact]
        public void ConsoleFromAppSettingsWhenNoTraceSettings()
        {
            // App.config: ntrace.level "Info" (a name), console on, event log off.
            var output = TraceHelper.CaptureConsole(null, () =>
            {
                NTrace.Instance().Info("from app settings");
                NTrace.Instance().Verbose("dropped");
            });

            // Verbose is below the configured Info level, so only one line appears.
            Assert.Equal("Info: from app settings", output.Trim());
        }

        [Fact]
        public void LevelDropsMessagesAndConditionRaisesIt()
        {
            var output = TraceHelper.CaptureConsole(TraceHelper.Settings(NTraceLevel.Error), () =>
            {
                // Dropped: Warning is below Error and no condition is set yet.
                NTrace.Instance().Warn("warn before");
                // From here the condition lets Info and Verbose through despite the Error level.
                NTrace.TraceCondition = new RaiseTo(NTraceLevel.Verbose);
                NTrace.Instance().Info("info raised");
                NTrace.Instance().Verbose("verbose raised");
            });

            Assert.Equal("Info: info raised" + Environment.NewLine + "Verbose: verbose raised", output.Trim());
        }

        [Fact]
        public void FilesRotateWhenFullAndOldOnesAreDeleted()
        {
            var root = TraceHelper.NewFolder();
            NTrace.RootPath = root;
            var settings = TraceHelper.Settings(NTraceLevel.Info);
            settings.EnableConsoleLog = false;
            settings.EnableFileLog = true;
            // Resolved against RootPath, so the files land in root/logs.
            settings.FileLogPath = "logs/app.log";
            settings.FileMaxSize = 1;
            settings.FileMaxCount = 2;
            // Each message is 1,048,576 characters against a FileMaxSize of 1, and the test
            // expects only FileMaxCount, 2, of the files to remain after three writes.
            var big = new string('x', 1024 * 1024);

            TraceHelper.CaptureConsole(settings, () =>
            {
                for (var i = 0; i < 3; i++)
                {
                    NTrace.Instance().Info(big);
                    // Names carry the time to the second.
                    System.Threading.Thread.Sleep(1100);
                }
            });

            var files = Directory.GetFiles(Path.Combine(root, "logs"));
            Assert.Equal(2, files.Length);
            // Rotated names are the base name, an eight-digit and a six-digit time stamp, and the
            // process id.
            var pattern = new System.Text.RegularExpressions.Regex(@"^app_\d{8}_\d{6}_" + Process.GetCurrentProcess().Id + @"\.log$");
            Assert.All(files, f => Assert.Matches(pattern, Path.GetFileName(f)));
        }

        [Fact]
        public void ConfigureAgainWithinASecondKeepsTheEarlierMessages()
        {
            var root = TraceHelper.NewFolder();
            NTrace.RootPath = root;
            var settings = TraceHelper.Settings(NTraceLevel.Info);
            settings.EnableConsoleLog = false;
            settings.EnableFileLog = true;
            settings.FileLogPath = "app.log";

            TraceHelper.CaptureConsole(settings, () =>
            {
                // This line is longer than "Info: 2nd", so if reconfiguring within the same second
                // rewrote the file from its start, the first check below would fail.
                NTrace.Instance().Info("first configuration wrote this longer line");
                NTrace.Instance().Configure();
                NTrace.Instance().Info("2nd");
            });

            // Both configurations write into the one file in root.
            var text = File.ReadAllText(Directory.GetFiles(root).Single());
            Assert.Contains("Info: first configuration wrote this longer line", text);
            Assert.Contains("Info: 2nd", text);
        }

        [Fact]
        public void EventLogEntryPerMessageWithTypeAndExceptionDetails()
        {
            var folder = TraceHelper.NewFolder();
            // Mono's local event log stores entries as numbered files below this folder, one
            // subfolder per log name; the variable is cleared in finally so later tests use the
            // default.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
            try
            {
                var settings = TraceHelper.Settings(NTraceLevel.Verbose);
                settings.EnableConsoleLog = false;
                settings.EnableEventLog = true;
                settings.EventLogApplicationName = "ZenTests";
                settings.EventLogSourceName = "ZenTestSource";

                TraceHelper.CaptureConsole(settings, () =>
                {
                    NTrace.Instance().Error("failed", new InvalidOperationException("broken part"));
                    NTrace.Instance().Fatal("down");
                    NTrace.Instance().Warn("careful");
                    NTrace.Instance().Info("note");
                    NTrace.Instance().Verbose("detail");
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }

            // Sorted by number, not by text, so that entry 10 would not come before entry 2.
            var entries = Directory.GetFiles(Path.Combine(folder, "ZenTests"), "*.log")
                .OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f)))
                .Select(File.ReadAllText).ToArray();
            Assert.Equal(5, entries.Length);
            // The Error entry holds the exception message and its stack trace.
            Assert.Contains("broken part", entries[0]);
            Assert.Contains("StackTrace", entries[0]);
            // Fatal maps to Error and Verbose to Information, giving five entries for five
            // messages.
            var types = new[] { EventLogEntryType.Error, EventLogEntryType.Error, EventLogEntryType.Warning, EventLogEntryType.Information, EventLogEntryType.Information };
            for (var i = 0; i < types.Length; i++)
                Assert.Contains("EntryType: " + (int)types[i], entries[i]);
        }
    }
}
