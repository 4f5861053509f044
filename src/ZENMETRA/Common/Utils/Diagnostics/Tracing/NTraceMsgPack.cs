using System;
using System.Diagnostics;
using System.Linq;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Utils.Extensions;

namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    /// <summary>
    /// One trace message as every writer takes it.
    /// </summary>
    public class NTraceMsgPack
    {
        public NTraceLevel Level { get; set; }
        public Lazy<string> Message { get; set; }
        public Exception Ex { get; set; }
        public NTraceExtraData ExtraData { get; set; }

        /// <summary>
        /// The level's name, or empty for a pack without a level (NTraceLevel starts at 1), such
        /// as the one a listener wraps around text it writes.
        /// </summary>
        public string GetCategoryString() => Level > 0 ? Level.ToString() : string.Empty;

        /// <summary>
        /// The message text, followed by the ExtraData entries when there are any.
        /// </summary>
        public override string ToString()
        {
            var text = Message.Assigned() ? Message.Value : string.Empty;
            if (ExtraData.Assigned() && ExtraData.ExtraData.Count > 0)
                text += " " + string.Join(", ", ExtraData.ExtraData.Select(kv => kv.Key + "=" + kv.Value));
            return text;
        }

        public EventLogEntryType GetEventLogEntryType()
        {
            switch (Level)
            {
                case NTraceLevel.Fatal:
                case NTraceLevel.Error:
                    return EventLogEntryType.Error;
                case NTraceLevel.Warning:
                    return EventLogEntryType.Warning;
                default:
                    return EventLogEntryType.Information;
            }
        }
    }

    /// <summary>
    /// The library's tracer.
    /// </summary>
    public class NTrace : NTraceBase<NTraceMsgPack, NTrace>
    {
    }

    /// <summary>
    /// Writes message packs to the console.
    /// </summary>
    public class NTraceConsoleWriter<TMsgPack> : NTraceCustomWriter<TMsgPack>
        where TMsgPack : NTraceMsgPack, new()
    {
        public NTraceConsoleWriter() : base(Console.Out) { }
    }
}
