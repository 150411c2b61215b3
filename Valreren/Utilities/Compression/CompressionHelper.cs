using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valreren.Utilities.Compression
{
    public class CompressionHelper
    {
        private static BinaryFormatter serializer_ = new BinaryFormatter();

        public static Stream GetCompressor(MemoryStream ms, Compressor compressor,CompressionMode mode)
        {
            Stream compressorStream = null;
            if (compressor == Compression.Compressor.DeflateStream)
            {
                compressorStream = new DeflateStream(ms, mode);
            }
            else if (compressor == Compression.Compressor.GZipStream)
            {
                compressorStream = new GZipStream(ms, mode);
            }
            else
            {
                compressorStream = ms;
            }

            return compressorStream;
        }

        public static byte[] Compress(object graph, Compressor compressor)
        {
            byte[] bytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (Stream compressorStream = GetCompressor(ms, compressor, CompressionMode.Compress))
                {
                    serializer_.Serialize(compressorStream, graph);
                }

                bytes = ms.ToArray();
            }

            return bytes;
        }

        public static byte[] Compress(Compressor compressor, Action<BinaryWriter> writeHandler)
        {
            byte[] bytes = null;

            using (MemoryStream ms = new MemoryStream()) 
            {
                using (Stream compressorStream = GetCompressor(ms, compressor, CompressionMode.Compress))
                {
                    using (BinaryWriter bw = new BinaryWriter(compressorStream))
                    {
                        writeHandler(bw);
                    }
                }

                bytes = ms.ToArray();
            }

            return bytes;
        }

        public static T Decompress<T>(byte[] bytes, Compressor compressor) where T : class
        {
            object o = Decompress(bytes, compressor);
            return (T)o;
        }

        public static object Decompress(byte[] bytes, Compressor compressor)
        {
            object o = null;

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (Stream compressorStream = GetCompressor(ms, compressor, CompressionMode.Decompress))
                {
                    o = serializer_.Deserialize(compressorStream);
                }            
            }

            return o;
        }

        public static void Decompress(byte[] bytes, Compressor compressor, Action<BinaryReader> readHandler)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (Stream compressorStream = GetCompressor(ms, compressor, CompressionMode.Decompress))
                {
                    using (BinaryReader br = new BinaryReader(compressorStream))
                    {
                        readHandler(br);
                    }
                }
            }
        }
    }
}
