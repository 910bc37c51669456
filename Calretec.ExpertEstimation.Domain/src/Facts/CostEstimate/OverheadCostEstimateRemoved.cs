/*
 * Records the id of an overhead cost estimate removed from a project; the id is get-only.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class OverheadCostEstimateRemoved : ProjectRelatedFact
    {
        public OverheadCostEstimateRemoved(Guid projectId, Guid costEstimateId) : base(projectId)
        {
            CostEstimateId = costEstimateId;
        }

        public Guid CostEstimateId { get; }
    }
}
