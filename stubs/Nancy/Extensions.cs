// Stand-in for Nancy 1.x: Nancy.Extensions (helpers over the request body).
using System.IO;
using System.Text;

namespace Nancy.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>Reads the whole stream as text from its start and leaves it at its start.</summary>
        public static string AsString(this Stream stream, Encoding encoding = null)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            var reader = new StreamReader(stream, encoding ?? Encoding.UTF8, true, 4096, true);
            var text = reader.ReadToEnd();
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            return text;
        }
    }
}
