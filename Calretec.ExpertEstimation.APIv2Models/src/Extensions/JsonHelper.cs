/*
 * Holds one shared Json.NET settings object that writes camel-case names, skips null values,
 * ignores unknown members, uses ISO dates and emits compact output.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Calretec.ExpertEstimation.APIv2Models.Extensions
{
    public static class JsonHelper
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Error
            , MissingMemberHandling = MissingMemberHandling.Ignore
            , NullValueHandling = NullValueHandling.Ignore
            , DateFormatHandling = DateFormatHandling.IsoDateFormat
            , ContractResolver = new CamelCasePropertyNamesContractResolver()
            , Formatting = Formatting.None
            , MaxDepth = 5
        };
    }
}
