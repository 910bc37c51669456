/*
 * Sealed item-level fact for a change to the cost estimate of one subcontractor item. It adds no
 * members, so only its type separates it from other item facts.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorItemCostEstimateChanged : SubcontractorItemRelatedFact
    {
        public SubcontractorItemCostEstimateChanged(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, 
                                                    ISubcontractorItem subcontractorItem) 
            : base(projectId, subcontractorComparisonId, subcontractorId, subcontractorItem)
        {}
    }
}
