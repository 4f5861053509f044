/*
 * Checks assorted utilities: compression round trips, the NConsumer worker queue with cancellation
 * and stop, type-cache keys, wrapper collections, the per-thread process id provider, assembly
 * metadata readers and the Assigned rules. Worker is a one-thread consumer whose item values
 * choose the outcome. Record and Take turn each item's completion into a sorted list of
 * name:status strings, so the checks do not depend on completion order. The assembly attributes at
 * the top give AssemblyInformation known values to read back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZENMETRA.Common.Attributes;
using ZENMETRA.Common.Types.Basic;
using ZENMETRA.Common.Types.Collections;
using ZENMETRA.Common.Types.Patterns;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Types.Utils.Process;
using ZENMETRA.Common.Utils.Compressions;
using ZENMETRA.Common.Utils.Extensions;
using ZENMETRA.Common.Utils.Reflection.TypeCache;

[assembly: ZENMETRASecurityId("0b5e7c1a-2d3f-4e6a-8b9c-0d1e2f3a4b5c")]
[assembly: ZENMETRASecuritySecret("9f8e7d6c-5b4a-4321-8fed-cba987654321")]

namespace ZENMETRA.Common.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// One worker thread runs items in order, so a blocked item holds up everything queued
        /// after it.
        /// </summary>
        private class Worker : NConsumer<NConsumerItem<int>, int>
        {
            /// <summary>
            /// Set once a negative item has started, so a test cancels or stops only after that
            /// item is really running.
            /// </summary>
            public readonly ManualResetEventSlim Blocked = new ManualResetEventSlim();
            /// <summary>
            /// Values of the items that completed, in completion order.
            /// </summary>
            public readonly ConcurrentQueue<int> Done = new ConcurrentQueue<int>();

            protected override int NumberOfWorkers() => 1;

            /// <summary>
            /// A negative item blocks until it is aborted; zero fails.
            /// </summary>
            protected override void ItemActionExecute(int data)
            {
                if (data < 0)
                {
                    Blocked.Set();
                    Thread.Sleep(Timeout.Infinite);
                }
                if (data == 0)
                    throw new InvalidOperationException("zero");
                Done.Enqueue(data);
            }

            protected override void BeforeStart() { }
            protected override void AfterStart() { }
            /// <summary>
            /// Wrapped in Lazy so the text is built only when Value is read; the stop test expects
            /// the success text as an Info trace line.
            /// </summary>
            protected override Lazy<string> SuccessfullyClosedTasksMsg() => new Lazy<string>(() => "workers closed");
            protected override Lazy<string> UnknownExOccuredClosingTasksMsg() => new Lazy<string>(() => "workers failed");
        }

        /// <summary>
        /// Completion callback that records the item's task status under a name.
        /// </summary>
        private static Action<Task<object>> Record(BlockingCollection<string> seen, string name) =>
            task => seen.Add(name + ":" + task.Status);

        /// <summary>
        /// Waits up to 20 seconds for each entry, records "timeout" if none arrives, and sorts the
        /// result.
        /// </summary>
        private static string[] Take(BlockingCollection<string> seen, int count) =>
            Enumerable.Range(0, count).Select(_ => seen.TryTake(out var s, TimeSpan.FromSeconds(20)) ? s : "timeout").OrderBy(s => s).ToArray();

        [Fact]
        public void CompressionRoundTrips()
        {
            var data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("zenmetra ", 200)));

            foreach (var compression in new[] { NCompression.Deflate, NCompression.GZip })
            {
                var packed = compression.Compress(data);
                // The repeated text compresses well, so both formats must shrink it.
                Assert.True(packed.Length < data.Length);
                Assert.Equal(data, compression.Decompress(packed));
            }
            // GZip output starts with 0x1f, the first byte of its header.
            Assert.Equal(0x1f, NCompression.GZip.Compress(data)[0]);
        }

        [Fact]
        public void WorkerQueueRunsItemsAndCancelsAnItem()
        {
            var seen = new BlockingCollection<string>();
            using (var worker = new Worker())
            {
                worker.Start();
                worker.AddData(1, null, Record(seen, "one"));
                var cancel = new CancellationTokenSource();
                // A negative item blocks forever, so only cancelling its token can end it.
                worker.AddData(-1, cancel.Token, Record(seen, "blocked"));
                Assert.True(worker.Blocked.Wait(TimeSpan.FromSeconds(20)));
                // Cancelled while running; items 0 and 2 can run only once the single worker is
                // free again.
                cancel.Cancel();
                worker.AddData(0, null, Record(seen, "failing"));
                worker.AddData(2, null, Record(seen, "two"));

                // Item 0 faults through its exception, 1 and 2 complete, and the blocked item ends
                // as Canceled.
                Assert.Equal(new[] { "blocked:Canceled", "failing:Faulted", "one:RanToCompletion", "two:RanToCompletion" }, Take(seen, 4));
                // The order 1 then 2 matches the single worker taking items as they were queued.
                Assert.Equal(new[] { 1, 2 }, worker.Done);
            }
        }

        [Fact]
        public void StopAbortsTheRunningItemAndCancelsTheQueuedOnes()
        {
            var seen = new BlockingCollection<string>();
            var output = TraceHelper.CaptureConsole(TraceHelper.Settings(NTraceLevel.Info), () =>
            {
                var worker = new Worker();
                worker.Start();
                worker.AddData(-1, null, Record(seen, "running"));
                Assert.True(worker.Blocked.Wait(TimeSpan.FromSeconds(20)));
                worker.AddData(3, null, Record(seen, "queued"));

                // Item -1 is running and item 3 is still queued; both tasks end as Canceled and
                // nothing reaches Done.
                worker.Stop(false);

                Assert.False(worker.IsStarted());
                Assert.Equal(new[] { "queued:Canceled", "running:Canceled" }, Take(seen, 2));
                Assert.Empty(worker.Done);
            });
            // The text from SuccessfullyClosedTasksMsg is traced at Info level when the workers
            // close.
            Assert.Contains("Info: workers closed", output);
        }

        [Fact]
        public void TypeCacheKeyBuildsGenericTypeAndCompares()
        {
            // The second argument name has a leading space; the key is still expected to resolve
            // to Dictionary<string, int> and to equal and hash like the key without it.
            var key = new NTypeCacheInfo("System.Collections.Generic.Dictionary`2", new[] { "System.String", " System.Int32" });
            var same = new NTypeCacheInfo("System.Collections.Generic.Dictionary`2", new[] { "System.String", "System.Int32" });

            Assert.Equal(typeof(Dictionary<string, int>), key.ResultingType);
            Assert.Equal(same, key);
            Assert.Equal(same.GetHashCode(), key.GetHashCode());
            // A key with a different type name and no arguments is not equal.
            Assert.NotEqual(new NTypeCacheInfo("System.String", null), key);
            // An unknown argument type throws a plain Exception that names the type.
            var error = Assert.Throws<Exception>(() => new NTypeCacheInfo("System.Collections.Generic.List`1", new[] { "No.Such.Type" }));
            Assert.Contains("No.Such.Type", error.Message);
        }

        [Fact]
        public void CollectionsAndWrappers()
        {
            // Implicit conversion from string; equality, hashing and ordering all compare the
            // characters.
            NString name = "zen";
            Assert.True(name == new NString("zen".ToCharArray()));
            Assert.True(name.Equals(new NString("zen")));
            Assert.Contains(new NString("zen"), new HashSet<NString> { name });
            Assert.Equal(new[] { "a", "b" }, new List<NString> { "b", "a" }.OrderBy(s => s).Select(s => (string)s));
            Assert.Equal("zen", (string)name);
            Assert.Equal(new[] { 'z', 'e', 'n' }, name.ToArray());

            var list = new NList<int>();
            var changes = new List<string>();
            list.CollectionModified += (item, type) => changes.Add(type + ":" + item);
            list.Add(5);
            list.Insert(0, 7);
            Assert.True(list.Remove(5));
            // Removing a missing item returns false and raises no event.
            Assert.False(list.Remove(9));
            list.Clear();
            // Clear reports the default item 0 with its Cleared type.
            Assert.Equal(new[] { "Added:5", "Inserted:7", "Removed:5", "Cleared:0" }, changes);

            var dictionary = new NReadOnlyDictionary<string, int>(new Dictionary<string, int> { ["a"] = 1 });
            Assert.Equal(1, dictionary["a"]);
            // The indexer can be read, but setting a value throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => dictionary["a"] = 2);
            Assert.Equal(new[] { "a" }, dictionary.Keys);
        }

        [Fact]
        public void ProcessIdProvider()
        {
            var provider = NProcess.Instance().Provider;

            Assert.IsType<DefaultProcessProvider>(provider);
            // Instance() hands out the same provider each time.
            Assert.Same(provider, NProcess.Instance().Provider);
            provider.SetProcessId("app-1");
            Assert.Equal("app-1", provider.GetProcessId());
            // Starts as a non-null value, so the check below shows that the other thread really
            // read null.
            string seenOnOtherThread = "unset";
            var other = new System.Threading.Thread(() =>
            {
                seenOnOtherThread = NProcess.Instance().Provider.GetProcessId();
                NProcess.Instance().Provider.SetProcessId("worker-app");
            });
            other.Start();
            other.Join();
            // The id is per thread: the new thread saw none, and the id it set did not replace
            // this thread's id.
            Assert.Null(seenOnOtherThread);
            Assert.Equal("app-1", provider.GetProcessId());
            provider.ClearProcessId();
            Assert.Null(provider.GetProcessId());
        }

        [Fact]
        public void AssemblyInformation()
        {
            var assembly = typeof(UtilityTests).Assembly;

            // Id and secret come from the assembly attributes declared at the top of this file.
            var info = assembly.GetSecurityInfo();
            Assert.Equal(new Guid("0b5e7c1a-2d3f-4e6a-8b9c-0d1e2f3a4b5c"), info.SecurityId);
            Assert.Equal(new Guid("9f8e7d6c-5b4a-4321-8fed-cba987654321"), assembly.GetSecuritySecret());
            Assert.Equal("Tests of ZENMETRA.Common", info.Description);
            Assert.Equal("ZENMETRA Tests", info.Product);
            Assert.Equal("ZENMETRA.Common.Tests", assembly.GetAppTitle());
            // An assembly without the attribute gives null.
            Assert.Null(typeof(string).Assembly.GetSecurityId());
        }

        [Fact]
        public void AssignedRules()
        {
            Assert.False("".Assigned());
            Assert.True("x".Assigned());
            // false counts as not assigned, while the number 0 counts as assigned; a null nullable
            // is not assigned, a nullable holding 0 is.
            Assert.False(false.Assigned());
            Assert.True(0.Assigned());
            Assert.False(((object)null).Assigned());
            Assert.False(((int?)null).Assigned());
            Assert.True(((int?)0).Assigned());
            // NotAssigned gives the opposite result.
            Assert.True("".NotAssigned());
        }
    }
}
