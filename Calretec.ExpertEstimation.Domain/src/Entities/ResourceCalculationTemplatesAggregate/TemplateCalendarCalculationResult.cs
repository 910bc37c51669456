/*
 * Carries one template's calculated calendar: totals of hours, days and weeks, plus one result per
 * calendar line. Nothing here computes these values. They are written through the public setters
 * or the JSON constructor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(TemplateCalendarCalculationResultSurrogate))]
    public class TemplateCalendarCalculationResult : Entity, ITemplateCalendarCalculationResult
    {
        /// <summary>
        /// Initialized at declaration, so every constructor, including the parameterless one, has a
        /// list. LineResults returns this same list, so callers add line results to it directly.
        /// </summary>
        private readonly List<ITemplateCalendarLineCalculationResult> _lineResults = new List<ITemplateCalendarLineCalculationResult>();

        public TemplateCalendarCalculationResult()
        {
            
        }
        
        [JsonConstructor]
        public TemplateCalendarCalculationResult(
            Guid templateId,
            IEnumerable<ITemplateCalendarLineCalculationResult> lineResults,
            decimal total,
            decimal totalEquivalentOrdinaryHours,
            decimal totalOrdinaryHours,
            decimal workingDays,
            decimal cycleDays,
            decimal cycleWeeks,
            decimal workingWeeks)
        {
            TemplateId = templateId;
            Total = total;
            TotalEquivalentOrdinaryHours = totalEquivalentOrdinaryHours;
            TotalOrdinaryHours = totalOrdinaryHours;
            WorkingDays = workingDays;
            CycleDays = cycleDays;
            CycleWeeks = cycleWeeks;
            WorkingWeeks = workingWeeks;
            if (lineResults != null)
            {
                // Null lineResults leave the list empty; otherwise their elements are copied in.
                _lineResults.AddRange(lineResults);
            }
        }
        
        /// <summary>
        /// Leaves all totals at zero and the line list empty.
        /// </summary>
        public TemplateCalendarCalculationResult(Guid templateId)
        {
            TemplateId = templateId;
        }

        public Guid TemplateId { get; set; }

        /// <summary>
        /// Json.NET reads and writes these short property names, so renaming them changes the JSON
        /// format. TemplateId has no such attribute and keeps its full name.
        /// </summary>
        [JsonProperty("T")]
        public decimal Total { get; set; }
        [JsonProperty("TEOH")]
        public decimal TotalEquivalentOrdinaryHours { get; set; }
        [JsonProperty("TOH")]
        public decimal TotalOrdinaryHours { get; set; }
        [JsonProperty("WD")]
        public decimal WorkingDays { get; set; }
        [JsonProperty("CD")]
        public decimal CycleDays { get; set; }
        [JsonProperty("CW")]
        public decimal CycleWeeks { get; set; }
        [JsonProperty("WW")]
        public decimal WorkingWeeks { get; set; }
        
        [JsonProperty("LR")]
        public List<ITemplateCalendarLineCalculationResult> LineResults => _lineResults;
    }
}
