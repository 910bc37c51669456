/*
 * Json.NET converter for a resource-type-to-nullable-decimal dictionary that writes only the
 * entries holding a value and, when reading, adds null for every resource type missing from the
 * JSON, so a round trip restores the full key set.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public class ResourceTypeTotalsConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var totals = (IDictionary<ResourceType, decimal?>)value;

            var total = new Dictionary<ResourceType, decimal?>(totals);

            // Keys are copied to an array first because removing from the dictionary while
            // enumerating its Keys would throw.
            foreach (var key in total.Keys.ToArray())
            {
                if (!total[key].HasValue)
                {
                    total.Remove(key);
                }
            }
            serializer.Serialize(writer, value: total);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var result = new Dictionary<ResourceType, decimal?>();

            // Expects the reader on the object's start token; each pass reads a property name,
            // then its value, then advances to the next name or the end.
            reader.Read();
            while (reader.TokenType != JsonToken.EndObject)
            {
                // A name that is not a ResourceType member makes Enum.Parse throw.
                var resourceType = (ResourceType)Enum.Parse(typeof(ResourceType), (string)reader.Value);

                reader.Read();
                // Convert.ToDecimal accepts either the integer or the floating token value the
                // reader yields.
                var value = reader.TokenType != JsonToken.Null
                    ? (decimal?)Convert.ToDecimal(reader.Value)
                    : null;
                result.Add(resourceType, value);
                reader.Read();
            }

            foreach (var resourceType in Enum.GetValues(typeof(ResourceType)).Cast<ResourceType>())
            {
                if (!result.ContainsKey(resourceType))
                {
                    result.Add(resourceType, null);
                }
            }

            return result;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IDictionary<ResourceType, decimal?>).IsAssignableFrom(objectType);
        }
    }
}
