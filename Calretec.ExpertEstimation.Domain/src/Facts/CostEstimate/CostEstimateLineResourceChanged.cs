/*
 * Records a resource id for one cost estimate line in a project; ResourceId is nullable, so the
 * fact may carry null there, and both properties are get-only.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public class CostEstimateLineResourceChanged : ProjectRelatedFact
    {
        public CostEstimateLineResourceChanged(Guid projectId, Guid costEstimateLineId, Guid? resourceId) : base(projectId)
        {
            CostEstimateLineId = costEstimateLineId;
            ResourceId = resourceId;
        }

        public Guid CostEstimateLineId { get; }
        public Guid? ResourceId { get; }
    }
}
