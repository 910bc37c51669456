/*
 * Wraps protobuf-net's static Serializer to turn objects into byte arrays and back. It offers a
 * generic form and a Type-based form for callers that know the type only at run time. Failures
 * inside the try blocks are logged through Serilog with the type name and the operation, then
 * rethrown unchanged so callers still see the original exception.
 */
using System;
using System.IO;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Serialization
{
    public static class SerializationHelper
    {
        public static byte[] ProtoSerialize<T>(T value)
        {
            // Uses the runtime type rather than T, so the log names the actual object. The value
            // must not be null, because GetType runs outside the try block.
            var typeName = value.GetType().FullName;
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    Serializer.Serialize(memoryStream, value);
                    return memoryStream.ToArray();
                }
            }
            catch (Exception e)
            {
                LogError(e, typeName, "serializing");
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        public static T ProtoDeserialize<T>(byte[] data)
        {
            var typeName = typeof(T).FullName;
            try
            {
                using (var stream = new MemoryStream(data))
                {
                    return Serializer.Deserialize<T>(stream);
                }
            }
            catch (Exception e)
            {
                LogError(e, typeName, "deserializing");
                throw;
            }
        }

        public static object ProtoDeserialize(Type type, byte[] data)
        {
            try
            {
                using (var stream = new MemoryStream(data))
                {
                    return Serializer.Deserialize(type, stream);
                }
            }
            catch (Exception e)
            {
                LogError(e, type.FullName, "deserializing");
                throw;
            }
        }

        private static void LogError(Exception ex, string typeName, string operation)
        {
            Log.Error(ex, $"Exception occurred {operation} {typeName}.");
        }
    }
}
