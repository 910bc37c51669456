/*
 * Holds the calculated result for one calendar line: its number, its total, its equivalent
 * ordinary hours and a value per penalty rate classification id. Json.NET serializes these under
 * short names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(TemplateCalendarLineCalculationResultSurrogate))]
    public class TemplateCalendarLineCalculationResult : Entity, ITemplateCalendarLineCalculationResult
    {
        public TemplateCalendarLineCalculationResult()
        {
            // Only this constructor guarantees a non-null dictionary.
            PenaltyRateClassificationValues = new Dictionary<Guid, decimal>();
        }
        
        public TemplateCalendarLineCalculationResult(
            Guid id,
            int lineNumber,
            decimal total,
            Dictionary<Guid, decimal> penaltyRateClassificationValues,
            decimal equivalentOrdinaryHours)
        {
            Id = id;
            LineNumber = lineNumber;
            Total = total;
            // The dictionary is stored as passed, by reference, and may be null.
            PenaltyRateClassificationValues = penaltyRateClassificationValues;
            EquivalentOrdinaryHours = equivalentOrdinaryHours;
        }
        
        /// <summary>
        /// Renaming these JSON names changes the serialized format.
        /// </summary>
        [JsonProperty("LN")]
        public int LineNumber { get; set; }

        [JsonProperty("T")]
        public decimal Total { get; set; }
        [JsonProperty("PRCV")]
        public IDictionary<Guid, decimal> PenaltyRateClassificationValues { get; set; }
        [JsonProperty("EOH")]
        public decimal EquivalentOrdinaryHours { get; set; }
    }
}
