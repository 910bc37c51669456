/*
 * Holds the calculated results for a project's resource calculation sheets as one list, with the
 * project id and last-calculated time kept by the base class. Protobuf serialization goes through
 * the named surrogate type, and Json.NET uses the marked constructor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationSheetCalculationResultsSurrogate))]
    public class ResourceCalculationSheetCalculationResults : CalculatedAggregateWithinAProject, IResourceCalculationSheetCalculationResults
    {
        public ResourceCalculationSheetCalculationResults()
        {
            Items = new List<IResourceCalculationSheetCalculationResult>();
        }

        public ResourceCalculationSheetCalculationResults(Guid projectId) : base(projectId)
        {
            Items = new List<IResourceCalculationSheetCalculationResult>();
        }

        [JsonConstructor]
        public ResourceCalculationSheetCalculationResults(Guid projectId, List<IResourceCalculationSheetCalculationResult> items, DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
        {
            // The caller's list is not kept. Its elements are copied into a new list, and a null
            // argument leaves Items empty.
            Items = new List<IResourceCalculationSheetCalculationResult>();
            if (items != null)
            {
                Items.AddRange(items);
            }
        }

        public List<IResourceCalculationSheetCalculationResult> Items { get; set; }
    }
}
