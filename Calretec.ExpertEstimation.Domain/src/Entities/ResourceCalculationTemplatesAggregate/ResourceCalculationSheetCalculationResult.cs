/*
 * Holds the outcome of evaluating one calculation template: the template id, an overall total and
 * the per-line results, serialized under short JSON property names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationSheetCalculationResultSurrogate))]
    public class ResourceCalculationSheetCalculationResult : Entity, IResourceCalculationSheetCalculationResult
    {
        /// <summary>
        /// The reference is readonly, so LineResults always returns this same list and callers fill
        /// it in place.
        /// </summary>
        private readonly List<IResourceCalculationSheetLineCalculationResult> _lineResults = new List<IResourceCalculationSheetLineCalculationResult>();

        public ResourceCalculationSheetCalculationResult()
        {
        }

        [JsonConstructor]
        public ResourceCalculationSheetCalculationResult(Guid templateId, IEnumerable<IResourceCalculationSheetLineCalculationResult> lineResults, decimal total)
        {
            TemplateId = templateId;
            Total = total;

            // A null lineResults gives an empty list instead of failing.
            if (lineResults != null)
            {
                _lineResults.AddRange(lineResults);
            }
        }

        /// <summary>
        /// Leaves Total at zero and the line list empty, so results can be added later.
        /// </summary>
        public ResourceCalculationSheetCalculationResult(Guid templateId)
        {
            TemplateId = templateId;
        }

        [JsonProperty("TI")]
        public Guid TemplateId { get; set; }

        [JsonProperty("T")]
        public decimal Total { get; set; }

        [JsonProperty("LR")]
        public List<IResourceCalculationSheetLineCalculationResult> LineResults => _lineResults;
    }
}
