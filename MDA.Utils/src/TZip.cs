/*
 * Wraps GZipStream for gzip work in memory and on files. Compress2Bytes and Decompress2Bytes turn
 * whole byte arrays into and out of gzip form and pass null through, while Buffer2Buffer,
 * Buffer2File and File2Buffer use a CompressionMode chosen by the caller. Every gzip stream is
 * opened with leaveOpen set, so the inner stream can still be read after the GZipStream is closed,
 * and closing it is what writes the gzip footer.
 */
using System.IO;
using System.IO.Compression;

namespace Welroren.MDA.Utils
{
    public static class TZip
    {
        const int buffer_size = 32768;
        const string TmpFileExt = ".~mymda";

        /// <summary>
        /// Copies in chunks of up to 32768 bytes until Read returns 0 and returns the total copied;
        /// it neither rewinds nor flushes either stream.
        /// </summary>
        static int TransferStream(Stream fromStream, Stream toStream)
        {
            byte[] buffer = new byte[buffer_size];
            int totalLen = 0;
            while (true)
            {
                int readlen = fromStream.Read(buffer, 0, buffer_size);
                if (readlen == 0)
                {
                    break;
                }
                toStream.Write(buffer, 0, readlen);
                totalLen += readlen;
            }
            return totalLen;
        }

       
        public static byte[] Compress2Bytes(byte[] value)
        {
            if (value != null)
            {
                using (MemoryStream compression = new MemoryStream())
                {
                    using (GZipStream zipStream = new GZipStream(compression, CompressionMode.Compress, true))
                    {
                        zipStream.Write(value, 0, value.Length);
                        zipStream.Flush();
                        // The gzip stream must be closed before ToArray so that the final block
                        // and footer are written; reading earlier would give a truncated archive.
                        zipStream.Close();
                    }
                    return compression.ToArray();
                }
            }
            return null;
        }


        public static byte[] Decompress2Bytes(byte[] value)
        {
            if (value != null)
            {
                using (MemoryStream compression = new MemoryStream(value))
                {
                    compression.Position = 0;
                    // The decompressed length is not known in advance, so the output is copied
                    // into a growing MemoryStream.
                    using (GZipStream gzipStream = new GZipStream(compression, CompressionMode.Decompress, true))
                    {
                        using (MemoryStream decompression = new MemoryStream())
                        {
                            TransferStream(gzipStream, decompression);
                            return decompression.ToArray();
                        }
                    }
                }
            }
            return null;
        }

        public static byte[] Buffer2Buffer(byte[] buffer, CompressionMode mode)
        {
            if (mode == CompressionMode.Decompress)
                return Decompress2Bytes(buffer);
            using (MemoryStream compression = new MemoryStream())
            {
                using (GZipStream zipStream = new GZipStream(compression, mode, true))
                {
                    zipStream.Write(buffer, 0, buffer.Length);
                    zipStream.Flush();
                    zipStream.Close();
                }
                return compression.ToArray();
            }
        }

        /// <summary>
        /// Reads the buffer through a GZipStream in the given mode, so Decompress inflates a gzip
        /// buffer into the file; the return value is the number of bytes written.
        /// </summary>
        public static long Buffer2File(byte[] buffer, string fname, CompressionMode mode)
        {
            long Bytes = 0;
            string Dir = Path.GetDirectoryName(fname);
            if (!string.IsNullOrEmpty(Dir))
                Directory.CreateDirectory(Dir);
            // Output first goes to a file with the temporary extension and is renamed to fname
            // only after the streams close; File.Move does not overwrite, so fname must not
            // already exist.
            using (FileStream compressionFileStream = new FileStream(fname + TmpFileExt, FileMode.Create, FileAccess.Write, FileShare.Write))
            {
                using (MemoryStream sourceFile = new MemoryStream(buffer))
                {
                    using (GZipStream zipStream = new GZipStream(sourceFile, mode, true))
                    {
                        Bytes = TransferStream(zipStream, compressionFileStream);
                    }
                }

            }
            File.Move(fname + TmpFileExt, fname);
            return Bytes;
        }

        /// <summary>
        /// Pushes the file's bytes into a GZipStream that writes to memory, so Compress mode yields
        /// the gzipped file contents; the gzip stream is disposed before ms is rewound and read.
        /// </summary>
        public static byte[] File2Buffer(string fname, CompressionMode mode)
        {
            byte[] buf = null;
            using (FileStream compressionFileStream = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (GZipStream zipStream = new GZipStream(ms, mode, true))
                    {
                        TransferStream(compressionFileStream, zipStream);
                    }
                    ms.Position = 0;
                    buf = new byte[ms.Length];
                    ms.Read(buf, 0, buf.Length);
                }
            }
            return buf;
        }
    }
}
