/*
 * Turns trace message packs into Fluentd forward-protocol records and writes them over one reused
 * TcpClient. Text writes are wrapped into new packs, and packs of exactly TMsgPack go to
 * NTraceUtils.NTraceWriteLine along with WriteLineMsgPack. WriteLineMsgPack drops packs below the
 * level switch, builds a record of level, message, source and extra data, serializes [tag, Unix
 * seconds, record] and queues it. SendQueued then drains the queue in order. The lock on
 * _sendQueue guards both the queue and _client, and a failed send drops the connection so the next
 * write or Flush reconnects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using MessagePack;
using MessagePack.Resolvers;
using Microsoft.Extensions.Logging;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Extensions;
using ZENMETRA.Services.Log.Core.Interfaces;
using ZENMETRA.Services.Log.Core.Models;

namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    /// <summary>
    /// Sends each message pack to Fluentd as a forward-protocol message [tag, time, record] over
    /// TCP. While the server can't be reached, messages wait in a queue of at most MaxSendQueue
    /// and go out with the next write or flush that reaches it.
    /// </summary>
    public class NTraceFluentDLogWriter<TMsgPack> : TraceListener
        where TMsgPack : NTraceMsgPack, new()
    {
        /// <summary>
        /// This is the only name the level switch answers for; any other name gets false from
        /// TryGetSwitch.
        /// </summary>
        private const string SwitchName = "Default";

        private readonly FluentdOptions _options;
        private readonly ILoggerSwitches _levelSwitch;
        private readonly string _sourceName;
        private readonly Queue<byte[]> _sendQueue = new Queue<byte[]>();
        /// <summary>
        /// Created lazily by GetClient and set back to null by CloseClient. It is only touched
        /// while _sendQueue is locked.
        /// </summary>
        private TcpClient _client;

        internal NTraceFluentDLogWriter(FluentdOptions options, ILoggerSwitches levelSwitch, string sourceName)
        {
            _options = options;
            _levelSwitch = levelSwitch;
            _sourceName = sourceName;
        }

        /// <summary>
        /// The switch lets through the messages whose level is at most the given trace level.
        /// </summary>
        internal static ILoggerSwitches GetFluentLogLevelSwitch(NTraceLevel level) => new LevelSwitch(ToLogLevel(level));

        private static LogLevel ToLogLevel(NTraceLevel level)
        {
            switch (level)
            {
                case NTraceLevel.Fatal: return LogLevel.Critical;
                case NTraceLevel.Error: return LogLevel.Error;
                case NTraceLevel.Warning: return LogLevel.Warning;
                case NTraceLevel.Verbose: return LogLevel.Debug;
                // Covers Info and any other value, including 0 for packs that wrap plain text.
                default: return LogLevel.Information;
            }
        }

        private sealed class LevelSwitch : ILoggerSwitches
        {
            private readonly LogLevel _level;

            public LevelSwitch(LogLevel level) => _level = level;

            public bool TryGetSwitch(string name, out LogLevel level)
            {
                level = name == SwitchName ? _level : default;
                return name == SwitchName;
            }
        }

        private void WriteLineMsgPack(string message, object o)
        {
            var pack = (TMsgPack)o;
            // LogLevel rises with severity. For a switch built from Warning, an Info pack maps to
            // Information, which is below Warning, so it is dropped; Error passes.
            if (_levelSwitch.TryGetSwitch(SwitchName, out var minLevel) && ToLogLevel(pack.Level) < minLevel)
                return;

            var record = new Dictionary<string, object>
            {
                ["level"] = pack.GetCategoryString(),
                ["message"] = (pack.Message.Assigned() ? pack.Message.Value : string.Empty)
                    + (pack.Ex.Assigned() ? Environment.NewLine + NTraceUtils.GetExceptionMessageWithStackTrace(pack.Ex) : string.Empty),
                ["source"] = _sourceName
            };
            // Extra data is added after the fixed fields, so an entry keyed "level", "message" or
            // "source" replaces that field.
            if (pack.ExtraData.Assigned())
                foreach (var item in pack.ExtraData.ExtraData)
                    record[item.Key] = item.Value;

            // An empty Tag falls back to the source name. The tests expect "ZenSource" as the tag
            // when Tag is "".
            var tag = _options.Tag.Assigned() ? _options.Tag : _sourceName;
            var bytes = MessagePackSerializer.Serialize(new object[] { tag, DateTimeOffset.UtcNow.ToUnixTimeSeconds(), record },
                ContractlessStandardResolver.Options);

            lock (_sendQueue)
            {
                // A limit of 0 or less still holds one message. When full, the oldest is dropped:
                // with a limit of 2 holding a and b, writing c leaves b and c.
                if (_sendQueue.Count >= Math.Max(1, _options.MaxSendQueue))
                    _sendQueue.Dequeue();
                _sendQueue.Enqueue(bytes);
                // Sending happens while the lock is held, so a write can block for up to
                // SendTimeout while connecting.
                SendQueued();
            }
        }

        private void SendQueued()
        {
            try
            {
                while (_sendQueue.Count > 0)
                {
                    // The message is removed only after its write returns, so a failed write
                    // leaves it at the head to be sent first next time.
                    var bytes = _sendQueue.Peek();
                    GetClient().GetStream().Write(bytes, 0, bytes.Length);
                    _sendQueue.Dequeue();
                }
            }
            catch (Exception)
            {
                // Not reachable now: the messages stay queued for the next try.
                CloseClient();
            }
        }

        private TcpClient GetClient()
        {
            if (_client.Assigned() && _client.Connected)
                return _client;

            CloseClient();
            var client = new TcpClient
            {
                NoDelay = _options.NoDelay,
                SendBufferSize = _options.SendBufferSize,
                SendTimeout = (int)_options.SendTimeout.TotalMilliseconds,
                LingerState = new LingerOption(_options.LingerEnabled, (int)_options.LingerTime.TotalSeconds)
            };
            // A connection that doesn't finish within SendTimeout throws TimeoutException. A
            // refused connection makes Wait throw. SendQueued catches both.
            if (!client.ConnectAsync(_options.Host, _options.Port).Wait(_options.SendTimeout))
            {
                client.Close();
                throw new TimeoutException();
            }
            // The client is stored only once it is connected.
            return _client = client;
        }

        private void CloseClient()
        {
            _client?.Close();
            _client = null;
        }

        public override void Flush()
        {
            lock (_sendQueue)
                SendQueued();
        }

        /// <summary>
        /// Only the connection is closed; queued messages stay for a later Flush.
        /// </summary>
        public override void Close()
        {
            lock (_sendQueue)
                CloseClient();
        }

        public override void Write(object o) => WriteLine(o);
        public override void Write(string message) => WriteLine(message);
        public override void Write(object o, string category) => WriteLine(o);
        public override void Write(string message, string category) => WriteLine(message);

        /// <summary>
        /// The new pack has level 0, so its record's "level" field is empty.
        /// </summary>
        public override void WriteLine(string message) => WriteLine(new TMsgPack() { Message = new Lazy<string>(() => message) });
        public override void WriteLine(string message, string category) => WriteLine(message);
        public override void WriteLine(object o, string category) => WriteLine(o);
        public override void WriteLine(object o)
        {
            // Only packs of exactly TMsgPack are sent; anything else is dropped.
            if (o.GetType() != typeof(TMsgPack))
                return;

            NTraceUtils.NTraceWriteLine<TMsgPack>(WriteLineMsgPack, (TMsgPack)o);
        }
    }
}
