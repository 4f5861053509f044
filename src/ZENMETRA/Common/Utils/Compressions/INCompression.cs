namespace ZENMETRA.Common.Utils.Compressions
{
	/// <summary>
	/// Provider interface for compression need
	/// </summary>
	public interface INCompression
	{
		/// <summary>
		/// Decompress data using GZip like stream compression
		/// </summary>
		/// <param name="dataForDecompress">The data to decompress</param>
		/// <returns>Decompressed data or empty byte array</returns>
		byte[] Decompress( byte[] dataForDecompress );

		/// <summary>
		/// Compress data using GZip like stream compression
		/// </summary>
		/// <param name="dataForCompress">The data to compress</param>
		/// <returns>Compressed data</returns>
		byte[] Compress( byte[] dataForCompress );
	}
}
