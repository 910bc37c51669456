/*
 * Converts a calculation sheet's result (its template id, per-line results and total) to and from
 * a protobuf-tagged surrogate. Line results go through the
 * ResourceCalculationSheetLineCalculationResultSurrogate operators, so the whole result nests one
 * message per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourceCalculationSheetCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid TemplateId { get; }
        [ProtoMember(2)]
        public List<ResourceCalculationSheetLineCalculationResultSurrogate> LineResults { get; }
        [ProtoMember(3)]
        public decimal Total { get; }

        /// <summary>
        /// The empty LineResults list lets the reverse conversion's Select run on an instance
        /// created this way.
        /// </summary>
        public ResourceCalculationSheetCalculationResultSurrogate()
        {
            LineResults = new List<ResourceCalculationSheetLineCalculationResultSurrogate>();
        }

        public ResourceCalculationSheetCalculationResultSurrogate(Guid templateId, List<ResourceCalculationSheetLineCalculationResultSurrogate> lineResults, decimal total)
        {
            TemplateId = templateId;
            LineResults = lineResults;
            Total = total;
        }
        
        /// <summary>
        /// Each line result is first cast to the concrete
        /// ResourceCalculationSheetLineCalculationResult so that the surrogate's operator applies;
        /// a line of another runtime type would throw InvalidCastException. LineResults must be
        /// non-null for Select to run.
        /// </summary>
        public static implicit operator ResourceCalculationSheetCalculationResultSurrogate(ResourceCalculationSheetCalculationResult value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetCalculationResultSurrogate(value.TemplateId, value.LineResults.Select(i=> (ResourceCalculationSheetLineCalculationResultSurrogate)(ResourceCalculationSheetLineCalculationResult)i).ToList(), value.Total);
        }
        
        /// <summary>
        /// The explicit type argument makes ToList build a list of the interface type. Because
        /// List&lt;T&gt; is invariant, a list of the concrete class could not stand in for it.
        /// </summary>
        public static implicit operator ResourceCalculationSheetCalculationResult(ResourceCalculationSheetCalculationResultSurrogate value)
        {
            return value == null
                ? null
                : new ResourceCalculationSheetCalculationResult(value.TemplateId, value.LineResults.Select(i=> (ResourceCalculationSheetLineCalculationResult)i).ToList<global::Calretec.ExpertEstimation.Interfaces.IResourceCalculationSheetLineCalculationResult>(), value.Total);
        }
    }
}
