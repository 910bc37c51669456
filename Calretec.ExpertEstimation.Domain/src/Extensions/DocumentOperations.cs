/*
 * Storage helpers that build document keys from a type and an id, copy whole streams to and from
 * byte arrays, and deep clone identifiable objects through protobuf-net serialization.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Interfaces;
    using ProtoBuf;
    using Serilog;
    using System;
    using System.IO;

    public static class DocumentOperations
    {
        public static string GetDocumentKey(IIdentifiable document)
        {
            return GetDocumentKey(document.GetType(), document.Id);
        }

        public static string GetDocumentKey(Type type, Guid id)
        {
            // The key is the runtime type's short name without its namespace, a slash, and the id
            // as 32 hex digits without hyphens.
            return $"{type.Name}/{id:N}";
        }

        public static byte[] ReadBytes(this Stream stream)
        {
            // Disposing the BufferedStream also disposes the stream passed in, so the caller's
            // stream is closed once it has been read.
            using (BufferedStream bufferedStream = new BufferedStream(stream))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    bufferedStream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }

        public static void WriteBytes(this Stream stream, byte[] bytes)
        {
            using (MemoryStream memoryStream = new MemoryStream(bytes))
            {
                // Disposing the BufferedStream flushes the copied bytes to the target stream and
                // closes that stream too.
                using (BufferedStream bufferedStream = new BufferedStream(stream))
                {
                    memoryStream.CopyTo(bufferedStream);
                }
            }
        }

        public static T Clone<T>(this T value) where T : IIdentifiable
        {
            if (value == null)
            {
                return default(T);
            }

            T clone;

            try
            {
                clone = Serializer.DeepClone(value);
            }
            catch (Exception exception)
            {
                // Logs the id and type name, then rethrows with the original stack trace.
                Log.Error(exception, "Error while cloning Item {ItemId} of type {ItemType}.", value.Id, typeof(T).Name);
                throw;
            }

            return clone;
        }
    }
}
