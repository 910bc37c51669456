using Microsoft.IO;

namespace Calretec.ExpertEstimation.Wrappers
{
    /// <summary>
    /// One shared pool of recyclable memory streams for the process; dispose each stream to give
    /// its buffers back to the pool.
    /// </summary>
    public static class MemoryStreamManager
    {
        private static readonly RecyclableMemoryStreamManager Manager = new RecyclableMemoryStreamManager();

        /// <summary>
        /// An empty stream from the pool.
        /// </summary>
        public static RecyclableMemoryStream GetRecyclableMemoryStreamInstance()
        {
            return (RecyclableMemoryStream)Manager.GetStream();
        }

        /// <summary>
        /// A stream from the pool holding a copy of the given bytes, positioned at the start.
        /// </summary>
        public static RecyclableMemoryStream GetRecyclableMemoryStreamInstance(byte[] data)
        {
            return (RecyclableMemoryStream)Manager.GetStream(data);
        }

        /// <summary>
        /// A stream from the pool holding a copy of the given blocks one after another, positioned
        /// at the start.
        /// </summary>
        public static RecyclableMemoryStream GetRecyclableMemoryStreamInstance(byte[][] data)
        {
            var stream = GetRecyclableMemoryStreamInstance();
            foreach (var block in data)
            {
                stream.Write(block, 0, block.Length);
            }
            stream.Position = 0;
            return stream;
        }
    }
}
