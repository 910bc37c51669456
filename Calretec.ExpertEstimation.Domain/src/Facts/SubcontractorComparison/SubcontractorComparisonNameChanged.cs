/*
 * Comparison-level fact that holds the new name of a subcontractor comparison, as a get-only
 * string.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorComparisonNameChanged : SubcontractorComparisonRelatedFact
    {
        public string Name { get; }

        public SubcontractorComparisonNameChanged(Guid projectId, Guid subcontractorComparisonId, string name)
                : base(projectId, subcontractorComparisonId)
        {
            Name = name;
        }
    }
}
