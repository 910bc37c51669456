/*
 * Comparison-level fact that holds the new description text of a subcontractor comparison. The
 * text is stored without null checks.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorComparisonDescriptionChanged : SubcontractorComparisonRelatedFact
    {
        public string Description { get; }

        public SubcontractorComparisonDescriptionChanged(Guid projectId, Guid subcontractorComparisonId, string description)
                : base(projectId, subcontractorComparisonId)
        {
            Description = description;
        }
    }
}
