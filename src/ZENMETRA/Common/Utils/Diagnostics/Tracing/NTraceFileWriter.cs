/*
 * File trace listener that appends to one named file and reports through RequiresRecreate when
 * that file has reached its size limit, so NTraceBase can replace it.
 */
using System.IO;

namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    public class NTraceFileWriter<TMsgPack> : NTraceCustomWriter<TMsgPack>
        where TMsgPack : NTraceMsgPack, new()
    {
        private const string FilePfx = "NTraceLog_";
        private const string FileExt = ".log";

        /// <summary>
        /// Append writes after what an existing file with the same name holds, so nothing in it
        /// is overwritten.
        /// </summary>
        public NTraceFileWriter(string filename, int maxFileSize)
            : base(new FileStream(filename, FileMode.Append))
        {
            fFileName = filename;
            fMaxFileSize = maxFileSize;
        }

        public NTraceFileWriter(string filename)
            : this(filename, 0)
        {
        }

        /// <summary>
        /// The limit is in megabytes: a maxFileSize of 10 gives 10 * 1024 * 1024 = 10485760 bytes.
        /// </summary>
        protected virtual int GetChunkSize()
        {
            return fMaxFileSize * 1024
                   * 1024;
        }
        public override bool RequiresRecreate()
        {
            if (!File.Exists(fFileName))
                return false;

            // A limit of zero or less means no limit; otherwise recreation is asked for once the
            // file is at least the limit in size.
            if (fMaxFileSize <= 0 || new FileInfo(fFileName).Length < GetChunkSize())
                return false;
            
            return true;
        }
        private int fMaxFileSize;
        private string fFileName = string.Empty;
    }
}
