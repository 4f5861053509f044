/*
 * Settings read by NTraceFluentDLogWriter: Host and Port to connect to, Tag for records, the
 * socket and timeout values set on each new client, and MaxSendQueue, where values below 1 act as
 * 1.
 */
using System;

namespace ZENMETRA.Services.Log.Core.Models
{
    /// <summary>
    /// Where and how NTraceFluentDLogWriter sends its messages.
    /// </summary>
    public class FluentdOptions
    {
        public string Host { get; set; }
        public short Port { get; set; }
        public string Tag { get; set; }
        public bool LingerEnabled { get; set; }
        public TimeSpan LingerTime { get; set; }
        public int MaxSendQueue { get; set; }
        public bool NoDelay { get; set; }
        public short SendBufferSize { get; set; }
        public TimeSpan SendTimeout { get; set; }
    }
}
