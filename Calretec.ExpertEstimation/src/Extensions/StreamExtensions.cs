using System.Collections.Generic;
using System.IO;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class StreamExtensions
    {
        // Represents The default buffer size in bytes (128 MB).
        private const int DefaultBufferSize = 134217728;

        /// <summary>
        /// Reads the data from a <see cref="Stream"/> into blocks that are less than
        /// 2GB.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> containing the data we need to read.</param>
        /// <returns>An array containing of <see cref="byte"/> arrays containing stream data in blocks.</returns>
        public static byte[][] ReadLargeDataIntoBlocks(this Stream stream)
        {
            // Reading always starts from the beginning, so the stream must be seekable.
            stream.Position = 0;
            if (stream.Length < DefaultBufferSize)
                return new[] { stream.ReadWithBuffer() };

            var byteDataBlocks = new List<byte[]>();
            var dataBuffer = new byte[DefaultBufferSize];

            int lastReadBytesLength;
            // Read may return fewer bytes than asked, so every block is trimmed to the count
            // actually read.
            while ((lastReadBytesLength = stream.Read(dataBuffer, 0, DefaultBufferSize)) > 0)
            {
                var readBytes = new byte[lastReadBytesLength];
                System.Array.Copy(dataBuffer, readBytes, lastReadBytesLength);
                byteDataBlocks.Add(readBytes);
            }

            return byteDataBlocks.ToArray();
        }

        public static byte[] ReadWithBuffer(this Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                // Resetting Position does not affect ToArray, which copies the whole buffer.
                ms.Position = 0;
                return ms.ToArray();
            }
        }
    }
}
