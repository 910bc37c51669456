/*
 * Json.NET converter for dictionaries of ResourceType to nullable decimal. Writing leaves out
 * entries whose value is null. Reading puts null back for every ResourceType the JSON lacks, so
 * the result always holds a key for each enum member.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public class ResourceTypeTotalsConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Works on a copy, so pruning null entries never changes the caller's dictionary.
            var dictionary = new Dictionary<ResourceType, decimal?>((IDictionary<ResourceType, decimal?>)value);

            // The keys are snapshotted because removing entries while enumerating Keys would
            // throw.
            foreach (var key in dictionary.Keys.ToArray())
            {
                if (!dictionary[key].HasValue)
                    dictionary.Remove(key);
            }

            serializer.Serialize(writer, dictionary);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var totals = new Dictionary<ResourceType, decimal?>();

            // This assumes the reader sits on StartObject. The first Read moves it to the first
            // property name.
            reader.Read();
            while (reader.TokenType != JsonToken.EndObject)
            {
                // Property names must match ResourceType member names exactly. Enum.Parse throws
                // on any other name.
                var key = (ResourceType)Enum.Parse(typeof(ResourceType), (string)reader.Value);

                reader.Read();
                var value = reader.TokenType == JsonToken.Null ? (decimal?)null : Convert.ToDecimal(reader.Value);

                // A property repeated in the JSON makes Add throw.
                totals.Add(key, value);
                // This advances to the next property name, or to EndObject, which ends the loop.
                reader.Read();
            }

            foreach (var type in (ResourceType[])Enum.GetValues(typeof(ResourceType)))
            {
                if (!totals.ContainsKey(type))
                    totals.Add(type, null);
            }

            return totals;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IDictionary<ResourceType, decimal?>).IsAssignableFrom(objectType);
        }
    }
}
