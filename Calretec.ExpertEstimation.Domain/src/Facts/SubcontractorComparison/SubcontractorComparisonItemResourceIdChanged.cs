/*
 * Fact for a change to a comparison item's resource id. It adds no members, so its type alone
 * tells it apart from other item facts.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorComparisonItemResourceIdChanged : SubcontractorComparisonItemRelatedFact
    {
        public SubcontractorComparisonItemResourceIdChanged(Guid projectId, Guid subcontractorComparisonId, ISubcontractorComparisonItem subcontractorComparisonItem)
                : base(projectId, subcontractorComparisonId, subcontractorComparisonItem)
        {
            
        }
    }
}
