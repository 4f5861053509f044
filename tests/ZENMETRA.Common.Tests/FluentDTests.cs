/*
 * Runs NTrace with Fluentd logging against a FluentdReceiver.exe process on a free loopback port,
 * then checks the JSON lines it prints. Each test builds settings through FluentSettings and runs
 * its trace calls inside TraceHelper.CaptureConsole. The tests cover the record's tag and fields,
 * the level filter, and messages that wait in the queue while nothing listens. Receiver keeps the
 * process's lines in a blocking collection, and NextLine and Silent each take from it in arrival
 * order.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Diagnostics.Tracing;

namespace ZENMETRA.Common.Tests
{
    public class FluentDTests
    {
        /// <summary>
        /// The stand-in receiver from stubs/, started as its own process on a loopback port.
        /// </summary>
        private sealed class Receiver : IDisposable
        {
            private readonly Process _process;
            private readonly BlockingCollection<string> _lines = new BlockingCollection<string>();

            /// <summary>
            /// The constructor waits for the "listening" line, so tests send only once the process
            /// accepts connections.
            /// </summary>
            public Receiver(short port)
            {
                var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FluentdReceiver.exe");
                _process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                // Lines arrive on the process's output thread; null Data marks the end of the
                // stream.
                _process.OutputDataReceived += (s, e) => { if (e.Data != null) _lines.Add(e.Data); };
                _process.BeginOutputReadLine();
                Assert.StartsWith("listening", NextLine());
            }

            public string NextLine()
            {
                Assert.True(_lines.TryTake(out var line, TimeSpan.FromSeconds(20)), "no line from the receiver");
                return line;
            }

            /// <summary>
            /// True when no line comes within one second. A line that does come is taken and lost.
            /// </summary>
            public bool Silent() => !_lines.TryTake(out _, TimeSpan.FromSeconds(1));

            public void Dispose()
            {
                // Kill is needed because the process loops forever accepting clients.
                _process.Kill();
                _process.Dispose();
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so ports run from 20000 to 31999, within short's
        /// range. A port counts as free when a listener can bind it and release it.
        /// </summary>
        private static short FreePort()
        {
            var random = new Random();
            while (true)
            {
                var port = (short)random.Next(20000, 32000);
                try
                {
                    var probe = new TcpListener(IPAddress.Loopback, port);
                    probe.Start();
                    probe.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        private static NTraceSettings FluentSettings(short port, NTraceLevel level, string tag)
        {
            var settings = TraceHelper.Settings(level);
            settings.EnableFluentDLog = true;
            // The tests expect this name as the record's "source" field and as the tag when Tag is
            // empty.
            settings.EventLogSourceName = "ZenSource";
            settings.FluentDSettings.Host = "127.0.0.1";
            settings.FluentDSettings.Port = port;
            settings.FluentDSettings.Tag = tag;
            return settings;
        }

        [Fact]
        public void MessageArrivesAsForwardRecordTaggedWithSourceName()
        {
            var port = FreePort();
            using (var receiver = new Receiver(port))
            {
                // An empty tag, one extra-data entry and an exception are used. The entry must
                // show up as a top-level record key, and the exception text must show up inside
                // the message.
                TraceHelper.CaptureConsole(FluentSettings(port, NTraceLevel.Info, ""), () =>
                    NTrace.Instance().Error("payment failed", new NTraceExtraData().Add("UserId", "u1"), new TimeoutException("slow bank")));

                var line = receiver.NextLine();
                Assert.StartsWith("[\"ZenSource\",", line);
                Assert.Contains("\"level\":\"Error\"", line);
                Assert.Contains("payment failed", line);
                Assert.Contains("slow bank", line);
                Assert.Contains("\"source\":\"ZenSource\"", line);
                Assert.Contains("\"UserId\":\"u1\"", line);
            }
        }

        [Fact]
        public void SwitchHoldsBackLevelsAboveTheConfiguredOne()
        {
            var port = FreePort();
            using (var receiver = new Receiver(port))
            {
                var console = TraceHelper.CaptureConsole(FluentSettings(port, NTraceLevel.Warning, "app.tag"), () =>
                {
                    // With this condition the Info message reaches the console. The Fluentd
                    // switch, built from Warning, still holds it back, so only "both" arrives and
                    // Silent then confirms nothing else does.
                    NTrace.TraceCondition = new RaiseToInfo();
                    NTrace.Instance().Info("console only");
                    NTrace.Instance().Warn("both");
                });

                Assert.Contains("Info: console only", console);
                var line = receiver.NextLine();
                Assert.StartsWith("[\"app.tag\",", line);
                Assert.Contains("both", line);
                Assert.True(receiver.Silent());
            }
        }

        /// <summary>
        /// Returns true with Info, which the test above relies on to lift tracing to Info.
        /// </summary>
        private class RaiseToInfo : INTraceConditionProvider
        {
            public NTraceConditionResult ConditionEvaluation() => new NTraceConditionResult(true, NTraceLevel.Info);
        }

        [Fact]
        public void MessagesWaitWhileNothingListensAndGoOutOnceItDoes()
        {
            var port = FreePort();
            // No receiver is running yet, so both writes fail and stay queued. Trace.Flush sends
            // them once the receiver is up, and they must come out in write order.
            TraceHelper.CaptureConsole(FluentSettings(port, NTraceLevel.Info, "queued"), () =>
            {
                NTrace.Instance().Info("first");
                NTrace.Instance().Info("second");
                using (var receiver = new Receiver(port))
                {
                    Trace.Flush();
                    Assert.Contains("first", receiver.NextLine());
                    Assert.Contains("second", receiver.NextLine());
                }
            });
        }
    }
}
