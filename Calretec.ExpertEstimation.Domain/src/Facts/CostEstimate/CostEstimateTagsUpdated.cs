/*
 * Records tag changes on a project's cost estimate as two strings, one for removed tags and one
 * for added tags; both properties are publicly settable after construction.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class CostEstimateTagsUpdated : ProjectRelatedFact
    {
        public CostEstimateTagsUpdated(Guid projectId, string tagsRemoved, string tagsAdded) : base(projectId)
        {
            TagsRemoved = tagsRemoved;
            TagsAdded = tagsAdded;
        }

        public string TagsRemoved { get; set; }
        public string TagsAdded { get; set; }
    }
}
