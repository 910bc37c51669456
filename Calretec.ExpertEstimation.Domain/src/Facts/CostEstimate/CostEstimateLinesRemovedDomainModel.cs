/*
 * Like CostEstimateLinesRemoved but holds ICostEstimateLineDomainModel items instead of
 * ICostEstimateLine, so the two are separate fact types.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class CostEstimateLinesRemovedDomainModel : ProjectRelatedFact
    {
        public CostEstimateLinesRemovedDomainModel(Guid projectId, ICostEstimateLineDomainModel[] items) : base(projectId)
        {
            Items = items;
        }

        public ICostEstimateLineDomainModel[] Items { get; set; }

    }
}
