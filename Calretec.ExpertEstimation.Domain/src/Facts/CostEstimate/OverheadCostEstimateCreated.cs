/*
 * Records the id of an overhead cost estimate created in a project; the id is get-only.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class OverheadCostEstimateCreated : ProjectRelatedFact
    {
        public OverheadCostEstimateCreated(Guid projectId, Guid costEstimateId) : base(projectId)
        {
            CostEstimateId = costEstimateId;
        }

        public Guid CostEstimateId { get; }
    }
}
