/*
 * Holds shared Json.NET settings and a serializer created from them once.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Newtonsoft.Json;

    public static class JsonDocumentOperations
    {
        /// <summary>
        /// Omits nulls and defaults, fills defaults in on read, adds type names only where the
        /// declared type differs, and writes no indentation.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            NullValueHandling = NullValueHandling.Ignore,
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.None
        };

        public static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);
    }
}
