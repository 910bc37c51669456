/*
 * Records the id of a direct cost estimate created in a project; the id is get-only.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class DirectCostEstimateCreated : ProjectRelatedFact
    {
        public DirectCostEstimateCreated(Guid projectId, Guid costEstimateId) : base(projectId)
        {
            CostEstimateId = costEstimateId;
        }

        public Guid CostEstimateId { get; }
    }
}
