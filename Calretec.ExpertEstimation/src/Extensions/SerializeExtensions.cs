using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class SerializeExtensions
    {
        /// <summary>
        /// Serializes and compresses a model.
        /// </summary>
        /// <typeparam name="T">The type of model to serialize.</typeparam>
        /// <param name="model">The model object.</param>
        /// <returns>a serialized and compressed object in form of a byte[] stream.</returns>
        public static byte[] SerializeAndCompress<T>(this T model)
        {
            var serializer = new DataContractSerializer(typeof(T));
            // ms is cleared once the GZip stream owns it, so finally disposes it only when
            // construction failed first.
            MemoryStream ms = null;
            try
            {
                
                ms = new MemoryStream();
                var retStream = ms; // we're actually returning this object, so we don't want to dispose of it here.
                // The GZip stream must be closed before ToArray so the compressed tail is flushed;
                // ToArray still works on a closed MemoryStream.
                using (var gzs = new GZipStream(ms, CompressionLevel.Optimal))
                {
                    ms = null; //we've passed the memory stream to the GZip, so our using keyword should take care of things 
                    serializer.WriteObject(gzs, model);
                }
                return retStream.ToArray();
            }
            finally
            {
                ms?.Dispose();
            }
        }

        /// <summary>
        /// Deserializes and decompresses an array of bytes.
        /// </summary>
        /// <typeparam name="T">The type the bytes represent.</typeparam>
        /// <param name="data">The original byte[] stream.</param>
        /// <returns>a new object of the type <typeparamref name="T"/> populated from the bytes.</returns>
        public static T DecompressAndDeserialize<T>(this byte[] data)
        {
            var serializer = new DataContractSerializer(typeof(T));
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream(data);
                using (var gzs = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // On success the GZip stream disposes the memory stream; finally covers
                    // failures before that point.
                    ms = null; // we've passed the memory stream to the GZip, so our using keyword should take care of things
                    return (T) serializer.ReadObject(gzs);
                }
            }
            finally
            {
                ms?.Dispose();
            }
        }

        /// <summary>
        /// Serializes using the runtime type, so a derived model writes its own members.
        /// </summary>
        public static string XmlSerializeObject(this object model)
        {
            var xmlSerializer = new XmlSerializer(model.GetType());
            using (var stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, model);
                return stringWriter.ToString();
            }
        }
    }
}
