/*
 * Fact for a newly added subcontractor comparison.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorComparisonAdded : SubcontractorComparisonRelatedFact
    {
        /// <summary>
        /// A flag passed by the caller that tells whether the project has subcontractor
        /// comparisons. It is stored as given and is not derived here.
        /// </summary>
        public bool HasSubcontractorComparisons { get; }
        
        public SubcontractorComparisonAdded(Guid projectId, Guid subcontractorComparisonId, bool hasSubcontractorComparisons)
            : base(projectId, subcontractorComparisonId)
        {
            HasSubcontractorComparisons = hasSubcontractorComparisons;
        }
    }
}
