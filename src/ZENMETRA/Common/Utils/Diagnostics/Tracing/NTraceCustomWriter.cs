/*
 * Base trace listener that sends every Write and WriteLine overload down one message-pack path.
 * Strings are wrapped in a new TMsgPack holding the message lazily. Packs of exactly TMsgPack are
 * handed to NTraceUtils.NTraceWriteLine, which writes their text through the
 * TextWriterTraceListener base. Subclasses can override RequiresRecreate to ask for replacement.
 */
namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    using System;
    using System.Diagnostics;

    public abstract class NTraceCustomWriter<TMsgPack> : TextWriterTraceListener
        where TMsgPack : NTraceMsgPack, new()
    {
        public NTraceCustomWriter()
        {
        }

        public NTraceCustomWriter(System.IO.Stream stream) : base(stream) { }
        public NTraceCustomWriter(System.IO.TextWriter writer) : base(writer) { }
        
        public override void Fail(string message) => base.Fail(message);
        public override void Fail(string message, string detailMessage) => base.Fail(message, detailMessage);

        /// <summary>
        /// Default of false means the listener is never swapped; NTraceBase.RefreshListeners asks
        /// this only of NTraceFileWriter, which overrides it.
        /// </summary>
        public virtual bool RequiresRecreate() => false;

        /// <summary>
        /// Write and WriteLine behave the same here, and the category arguments on the object
        /// overloads are dropped.
        /// </summary>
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
            // Only packs whose runtime type is exactly TMsgPack are written; a subclass of it or
            // any other object is dropped silently.
            if (o.GetType() != typeof(TMsgPack))
                return;

            // The base class's WriteLine overloads are passed as the output delegates; NTraceUtils
            // uses the categorised one only when the pack reports a category.
            NTraceUtils.NTraceWriteLine<TMsgPack>(base.WriteLine, base.WriteLine, (TMsgPack)o);
        }


    }
}
