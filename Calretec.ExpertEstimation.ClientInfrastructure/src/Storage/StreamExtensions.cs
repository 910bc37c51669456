/*
 * Reads and writes XML on any stream through XmlSerializer. Deserialize takes its serializer for
 * the target type from a shared cache and turns read failures into a logged null result. Serialize
 * writes the model using the runtime type the caller passes, with a serializer built for that
 * call.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.Exceptions;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Shared by all threads and keyed by target type, so each deserializer is built once, on
        /// the first request for that type, and then reused.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, XmlSerializer> Deserializers =
            new ConcurrentDictionary<Type, XmlSerializer>();

        public static T Deserialize<T>(this Stream @this) where T : class
        {
            // The nested types of T are passed as extra known types, so members typed as classes
            // nested inside T can also be read.
            XmlSerializer deserializer = Deserializers.GetOrAdd(typeof(T), t => new XmlSerializer(t, t.GetNestedTypes()));
            try
            {
                // The as cast gives null when the XML yields an object that is not a T.
                return deserializer.Deserialize(@this) as T;
            }
            catch (InvalidOperationException ex)
            {
                Log.Error(ex, "Error deserialising stream into type {typename}", nameof(T));
                if (ex.InnerException != null)
                {
                    Log.Error(ex.InnermostExceptionMessage());
                }

                // Because T is constrained to a class, this is null, so callers must test the
                // result rather than catch. Exceptions other than InvalidOperationException are
                // not caught here and reach the caller.
                return default(T);
            }
        }

        public static void Serialize(this Stream @this, Type type, object model)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            serializer.Serialize(@this, model);
        }
    }
}
