using ZENMETRA.Common.Types.Patterns;
using ZENMETRA.Common.Utils.Extensions;
using System;
using System.IO;
using System.IO.Compression;

namespace ZENMETRA.Common.Utils.Compressions
{
    /// <summary>
    /// Common compressor and decompress
    /// </summary>
    /// <typeparam name="T">Self type to be passed on NSingleton<T></typeparam>
    /// <typeparam name="S">Compression stream type</typeparam>
    public abstract class NCompressBase<T, S> : NSingleton<T>, INCompression where T : INCompression, new() where S: Stream
    {
        /// <summary>
        /// Factory for dynamic type creation (S)
        /// </summary>
        /// <param name="memStream"></param>
        /// <param name="compressionMode"></param>
        /// <returns></returns>
        protected abstract S CreateCompressionStream(MemoryStream memStream, CompressionMode mode);

        /// <summary>
        /// Generic method of decompression
        /// </summary>
        /// <param name="dataForDecompress"></param>
        /// <returns></returns>
        public byte[] Decompress(byte[] dataForDecompress)
        {
            // The input array backs the stream directly; decompression reads it in place.
            using(var memStream = new MemoryStream(dataForDecompress))
            {
                memStream.Position = 0;
                byte[] decompressedData = null;
                // Decompressing data that is not in this format throws from the compression
                // stream.
                using (var decompStream = CreateCompressionStream(memStream, CompressionMode.Decompress))
                {
                    using (var resultStream = new MemoryStream())
                    {
                        // CopyTo reads until the compressed stream ends, so the output length need
                        // not be known beforehand.
                        decompStream.CopyTo(resultStream);
                        decompressedData = resultStream.ToArray();
                    }
                }
                return decompressedData;

            }

        }

        /// <summary>
        /// Generic method of compression
        /// </summary>
        /// <param name="dataForCompress"></param>
        /// <returns></returns>
        public byte[] Compress(byte[] dataForCompress)
        {
            using (var memStream = new MemoryStream())
            {
                memStream.Position = 0;

                // The compression stream must be disposed before ToArray, since disposal flushes
                // the final block; reading earlier gives truncated output.
                using (var compStream = CreateCompressionStream(memStream, CompressionMode.Compress))
                {
                    // A null input throws here; an empty array still produces a valid, nonempty
                    // compressed result.
                    compStream.Write(dataForCompress, 0, dataForCompress.Length);
                }
                // ToArray works on a closed MemoryStream, so it is safe to call after the
                // compression stream has closed it.
                return memStream.ToArray();

            }

        }
    }

}
