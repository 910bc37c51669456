/*
 * Records cost estimate lines added to a project as an ICostEstimateLine array, stored by
 * reference.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class CostEstimateLinesAdded : ProjectRelatedFact
    {
        public CostEstimateLinesAdded(Guid projectId, ICostEstimateLine[] items) : base(projectId)
        {
            Items = items;
        }

        public ICostEstimateLine[] Items { get; set; }

    }
}
