using System.IO;

namespace ThinServer.Common
{
    /// <summary>
    /// Stream helpers
    /// </summary>
    internal static class StreamExtensions
    {
        /// <summary>
        /// Copy the rest of the source stream into this stream.
        /// </summary>
        public static void Fill(this Stream stream, Stream source)
        {
            byte[] buffers = new byte[81920];
            int count;
            while ((count = source.Read(buffers, 0, buffers.Length)) > 0)
            {
                stream.Write(buffers, 0, count);
            }
        }

        /// <summary>
        /// Read the rest of the stream into a byte array.
        /// </summary>
        public static byte[] ToArray(this Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                memoryStream.Fill(stream);
                return memoryStream.ToArray();
            }
        }
    }
}
