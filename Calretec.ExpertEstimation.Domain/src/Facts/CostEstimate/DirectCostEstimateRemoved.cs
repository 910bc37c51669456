/*
 * Records the id of a direct cost estimate removed from a project; the id is get-only.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class DirectCostEstimateRemoved : ProjectRelatedFact
    {
        public DirectCostEstimateRemoved(Guid projectId, Guid costEstimateId) : base(projectId)
        {
            CostEstimateId = costEstimateId;
        }

        public Guid CostEstimateId { get; }
    }
}
