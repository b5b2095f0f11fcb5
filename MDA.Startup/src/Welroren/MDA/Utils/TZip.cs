/*
 * Compresses and decompresses with GZip between byte arrays and files. Every method pushes bytes
 * through a GZipStream and collects them in a MemoryStream or a file, with TransferStream copying
 * in 32 KB blocks. The gzip stream is always opened with leaveOpen, so the stream beneath it stays
 * usable after the gzip stream is closed. Buffer2File writes under a temporary name first and
 * renames the file once the copy has finished.
 */
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 基于GZip的压缩功能
    /// </summary>
    public static class TZip
    {
        const int buffer_size = 32768;
        /// <summary>
        /// Suffix of the temporary file that Buffer2File writes before the rename, so fname itself
        /// only appears once it is complete.
        /// </summary>
        const string TmpFileExt = ".~mymda";
        /// <summary>
        /// Copies until Read returns 0 and returns the number of bytes copied; a short read is not
        /// taken as the end.
        /// </summary>
        static int TransferStream(Stream fromStream, Stream toStream)
        {
            byte[] buffer = new byte[buffer_size];
            int o = 0;
            while (true)
            {
                int size = fromStream.Read(buffer, 0, buffer_size);
                if (size == 0)
                {
                    break;
                }
                toStream.Write(buffer, 0, size);
                o = o + size;
            }
            return o;
        }

        /// <summary>
        /// A null input gives null rather than an empty gzip archive.
        /// </summary>
        public static byte[] Compress2Bytes(byte[] value)
        {
            if (value != null)
            {
                using (MemoryStream outStream = new MemoryStream())
                using (GZipStream zipStream = new GZipStream(outStream, CompressionMode.Compress, true))
                {
                    zipStream.Write(value, 0, value.Length);
                    zipStream.Flush();
                    // Closing the gzip stream writes its final block and trailer, and reading
                    // outStream before that would give an incomplete archive. leaveOpen keeps
                    // outStream usable for ToArray.
                    zipStream.Close();
                    return outStream.ToArray();
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Null gives null; input that is not gzip data makes the copy throw.
        /// </summary>
        public static byte[] Decompress2Bytes(byte[] value)
        {
            if (value != null)
            {
                using (MemoryStream inStream = new MemoryStream(value))
                {
                    inStream.Position = 0;
                    using (GZipStream zipStream = new GZipStream(inStream, CompressionMode.Decompress, true))
                    using (MemoryStream outStream = new MemoryStream())
                    {
                        TransferStream(zipStream, outStream);
                        return outStream.ToArray();
                    }
                }
            }
            return null;
        }

        public static byte[] Buffer2Buffer(byte[] buffer, CompressionMode mode)
        {
            // Decompression goes through Decompress2Bytes and any other mode compresses; unlike
            // Compress2Bytes, a null buffer throws here instead of returning null.
            if (mode == CompressionMode.Decompress)
                return Decompress2Bytes(buffer);
            using (MemoryStream outStream = new MemoryStream())
            using (GZipStream zipStream = new GZipStream(outStream, mode, true))
            {
                // 数据压缩 
                zipStream.Write(buffer, 0, buffer.Length);
                zipStream.Flush();
                zipStream.Close();

                return outStream.ToArray();
            }
        }

        /// <summary>
        /// Returns the number of bytes written to the file, and creates the directory when fname
        /// has one.
        /// </summary>
        public static long Buffer2File(byte[] buffer, string fname, CompressionMode mode)
        {
            long o = 0;
            string dir = Path.GetDirectoryName(fname);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            // mode is applied to the gzip stream that reads the buffer, so Decompress unpacks the
            // buffer into the file.
            using (FileStream toStream = new FileStream(fname + TmpFileExt, FileMode.Create, FileAccess.Write, FileShare.Write))
            using (MemoryStream fromStream = new MemoryStream(buffer))
            using (GZipStream zipStream = new GZipStream(fromStream, mode, true))
            {
                o = TransferStream(zipStream, toStream);
            }
            // The rename happens only after the file stream is closed. File.Move does not
            // overwrite, so fname must not exist yet.
            File.Move(fname + TmpFileExt, fname);
            return o;
        }

        public static byte[] File2Buffer(string fname, CompressionMode mode)
        {
            byte[] buffer = null;
            using (FileStream fromStream = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (MemoryStream outStream = new MemoryStream())
            {
                // The inner using ends the gzip stream before outStream is read, so its last block
                // and trailer are in the result.
                using (GZipStream zipStream = new GZipStream(outStream, mode, true))
                {
                    TransferStream(fromStream, zipStream);
                }
                // Rewinds the memory stream, which writing left at its end, before copying its
                // full length into the array.
                outStream.Position = 0;
                buffer = new byte[outStream.Length];
                outStream.Read(buffer, 0, buffer.Length);
            }
            return buffer;
        }
    }
}
