/*
 * Comparison-level fact that holds the new confirmed state of a subcontractor comparison, as a
 * get-only bool.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorComparisonIsConfirmedChanged : SubcontractorComparisonRelatedFact
    {
        public bool IsConfirmed { get; }

        public SubcontractorComparisonIsConfirmedChanged(Guid projectId, Guid subcontractorComparisonId, bool isConfirmed)
                : base(projectId, subcontractorComparisonId)
        {
            IsConfirmed = isConfirmed;
        }
    }
}
