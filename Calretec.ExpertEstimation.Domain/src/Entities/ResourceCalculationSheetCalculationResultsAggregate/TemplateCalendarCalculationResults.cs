/*
 * Holds a project's template calendar calculation results as one list, with the project id and
 * last-calculated time kept by the base class. Protobuf goes through the surrogate type, and
 * Json.NET uses the marked constructor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(TemplateCalendarCalculationResultsSurrogate))]
    public class TemplateCalendarCalculationResults : CalculatedAggregateWithinAProject, ITemplateCalendarCalculationResults
    {
        public TemplateCalendarCalculationResults()
        {
            Items = new List<ITemplateCalendarCalculationResult>();
        }
        
        public TemplateCalendarCalculationResults(Guid projectId) : base(projectId)
        {
            Items = new List<ITemplateCalendarCalculationResult>();
        }
        
        [JsonConstructor]
        public TemplateCalendarCalculationResults(Guid projectId, List<ITemplateCalendarCalculationResult> items, DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
        {
            // Elements are copied into a fresh list rather than keeping the passed one, and null
            // items leave Items empty.
            Items = new List<ITemplateCalendarCalculationResult>();
            if (items != null)
            {
                Items.AddRange(items);
            }
        }

        public List<ITemplateCalendarCalculationResult> Items { get; set; }
    }
}
