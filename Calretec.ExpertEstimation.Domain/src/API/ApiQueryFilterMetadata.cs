/*
 * Turns a dictionary of filter metadata into typed Field, Entity and RequestModel properties. It
 * checks that all three keys are present before assigning any of them, and throws
 * InvalidOperationException naming the first missing key.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.API
{
    public class ApiQueryFilterMetadata
    {
        public ApiQueryFilterMetadata(IDictionary<string, object> metadata)
        {
            if (!metadata.TryGetValue("Field", out var fieldVal))
            {
                throw new InvalidOperationException("ApiQueryFilterMetadata does not contain a value for Field");
            }

            if (!metadata.TryGetValue("Entity", out var entityVal))
            {
                throw new InvalidOperationException("ApiQueryFilterMetadata does not contain a value for Entity");
            }

            if (!metadata.TryGetValue("RequestModel", out var reqVal))
            {
                throw new InvalidOperationException("ApiQueryFilterMetadata does not contain a value for RequestModel");
            }

            // Keys are matched with the dictionary's own comparer. A value of the wrong type makes
            // these casts throw InvalidCastException, while a null value is stored as null.
            Field = (string)fieldVal;
            Entity = (Type)entityVal;
            RequestModel = (Type)reqVal;
        }

        public string Field { get; set; }

        public Type Entity { get; set; }

        public Type RequestModel { get; set; }
    }
}
