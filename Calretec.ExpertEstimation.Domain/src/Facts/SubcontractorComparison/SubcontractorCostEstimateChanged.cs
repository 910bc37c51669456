/*
 * Subcontractor-level fact that holds only the project, comparison and subcontractor ids. It marks
 * a change to the cost estimate.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorCostEstimateChanged : SubcontractorRelatedFact
    {
        public SubcontractorCostEstimateChanged(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId) 
            : base(projectId, subcontractorComparisonId, subcontractorId)
        {

        }
    }
}
