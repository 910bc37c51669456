/*
 * Round-trips objects through JSON using a DataContractJsonSerializer created on each call for
 * type T. String results and inputs use UTF-8 encoding, and stream overloads write to or read from
 * the caller's stream in place.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Calretec.InterApp
{
    public static class SerializationHelper
    {
        public static string SerializeToString<T>(T payload)
        {
            using (var memoryStream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(memoryStream, payload);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Writes straight to the caller's stream and neither rewinds nor disposes it, so the
        /// caller stays in charge of its position and lifetime.
        /// </summary>
        public static void SerializeToStream<T>(Stream outputStream, T payload)
        {
            new DataContractJsonSerializer(typeof(T)).WriteObject(outputStream, payload);
        }                

        public static T Deserialize<T>(string serialized)
            where T : class
        {
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(serialized)))
            {
                // A JSON null payload comes back as null; the class constraint on T is what allows
                // the as-cast here.
                return new DataContractJsonSerializer(typeof(T)).ReadObject(memoryStream) as T;
            }
        }

        public static T Deserialize<T>(Stream inputStream)
            where T : class
        {
            return new DataContractJsonSerializer(typeof(T)).ReadObject(inputStream) as T;
        }
    }
}
