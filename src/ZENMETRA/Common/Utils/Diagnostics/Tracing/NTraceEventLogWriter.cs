/*
 * Trace listener that writes message packs to a Windows event log. Every Write and WriteLine
 * overload ends in WriteLine(object), which accepts only packs of exactly TMsgPack and passes them
 * with their text to Internal_WriteLineMsgPack. That method builds the entry text, preferring the
 * full exception chain when the pack has an exception, cuts it to a size limit and retries with a
 * smaller limit when writing fails. One EventLog, created in the constructor, serves all writes.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using ZENMETRA.Common.Utils.Extensions;

namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    public class NTraceEventLogWriter<TMsgPack> : TraceListener
        where TMsgPack : NTraceMsgPack, new()
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; only the three-argument
        /// constructor sets it.
        /// </summary>
        private EventLog _EventLog = null;

        public NTraceEventLogWriter()
        {
        }

        public NTraceEventLogWriter(string logName, string machineName, string source)
        {
            // If the source is already registered under a log other than logName, that
            // registration is deleted first; any exception from the lookup or deletion is
            // swallowed and construction goes on.
            try
            {
                var currLogName = EventLog.LogNameFromSourceName(source, machineName);
                if (currLogName.Assigned() &&
                        currLogName != logName)
                    EventLog.DeleteEventSource(source);

            }
            catch { }
            _EventLog = new EventLog(logName, machineName, source);
        }

        private void Internal_WriteLineMsgPack(string message, object o, int maxKb)
        {
            // On a Win32Exception or ArgumentException the limit drops by 1 KB and the write is
            // retried: from 32 the attempts cut at 32768, 31744, 30720, 29696 and 28672
            // characters, and a failure at 28 is rethrown.
            Action<Exception> exceptionAction = (ex) =>
            {
                if (maxKb <= 28)
                    throw ex;
                maxKb--;
                Internal_WriteLineMsgPack(message, o, maxKb);
            };
            try
            {
                var pack = (TMsgPack)o;

                var newMessage = pack.Ex.Assigned() ?
                    (pack.Message.Assigned() && pack.Message.IsValueCreated.Assigned() && pack.Message.Value.Assigned() ? pack.Message + " > " : "")
                        + NTraceUtils.GetExceptionMessageWithStackTrace(pack.Ex)
                    : message;

                int msgLengthMax = checked(maxKb * 1024);

                    if (newMessage.Length > msgLengthMax)
                        newMessage = newMessage.Substring(0, msgLengthMax);

                    _EventLog.WriteEntry(newMessage, pack.GetEventLogEntryType());
            }
            catch (Win32Exception ex)
            {
                exceptionAction(ex);
            }
            catch (ArgumentException ex)
            {
                exceptionAction(ex);
            }
        }

        private void WriteLineMsgPack(string message, object o)
        {
            Internal_WriteLineMsgPack(message, o, 32);
        }

        public override void Fail(string message) => base.Fail(message);
        public override void Fail(string message, string detailMessage) => base.Fail(message, detailMessage);

        public virtual bool RequiresRecreate() => false;

        public override void Write(object o) => WriteLine(o);
        public override void Write(string message) => WriteLine(message);
        public override void Write(object o, string category) => WriteLine(o);
        public override void Write(string message, string category)
        {
            WriteLine(new TMsgPack() { Message = new Lazy<string>(() => message) });
        }

        public override void WriteLine(string message) => WriteLine(message, string.Empty);
        public override void WriteLine(string message, string category)
        {
            WriteLine(new TMsgPack() { Message = new Lazy<string>(() => message) });
        }

        public override void WriteLine(object o, string category) => WriteLine(o);
        public override void WriteLine(object o)
        {
            if (o.GetType() != typeof(TMsgPack))
                return;

            NTraceUtils.NTraceWriteLine<TMsgPack>(WriteLineMsgPack, (TMsgPack)o);

        }
    }
}
