/*
 * Records cost estimate lines removed from a project as an ICostEstimateLine array, stored by
 * reference.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class CostEstimateLinesRemoved : ProjectRelatedFact
    {
        public CostEstimateLinesRemoved(Guid projectId, ICostEstimateLine[] items) : base(projectId)
        {
            Items = items;
        }

        public ICostEstimateLine[] Items { get; set; }

    }
}
