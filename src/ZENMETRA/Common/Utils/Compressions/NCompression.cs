/*
 * Exposes Deflate and GZip compressors through static properties, each backed by an NCompressBase
 * subclass that only supplies the compression stream. NCompressBase passes a MemoryStream and a
 * mode to that factory and copies the data through the stream. When compressing, it disposes the
 * stream before reading the buffer, so the final compressed block is in the output.
 */
namespace ZENMETRA.Common.Utils.Compressions
{
    /// <summary>
    /// Factory class
    /// Singleton objects for best performance
    /// </summary>
    public class NCompression
    {
        public static INCompression Deflate
        {
            get
            {
                return NDeflateCompress.Instance();
            }
        }

        public static INCompression GZip
        {
            get
            {
                return NGZipCompress.Instance();
            }
        }
    }

    /// <summary>
    /// Specific decompress and compressor
    /// </summary>
    public class NDeflateCompress : NCompressBase<NDeflateCompress, System.IO.Compression.DeflateStream>
    {
        /// <summary>
        /// The stream is created without leaveOpen, so disposing it also disposes memStream;
        /// NCompressBase still calls ToArray afterwards, which MemoryStream allows.
        /// </summary>
        protected override System.IO.Compression.DeflateStream CreateCompressionStream(System.IO.MemoryStream memStream, System.IO.Compression.CompressionMode mode)
        {
            return new System.IO.Compression.DeflateStream(memStream, mode);
        }
    }

    /// <summary>
    /// Specific decompress and compressor
    /// </summary>
    public class NGZipCompress : NCompressBase<NGZipCompress, System.IO.Compression.GZipStream>
    {
        protected override System.IO.Compression.GZipStream CreateCompressionStream(System.IO.MemoryStream memStream, System.IO.Compression.CompressionMode mode)
        {
            return new System.IO.Compression.GZipStream(memStream, mode);
        }
    }
}
