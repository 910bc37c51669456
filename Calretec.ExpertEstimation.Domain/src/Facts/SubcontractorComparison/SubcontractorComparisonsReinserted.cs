/*
 * Sealed project fact with the array of subcontractor comparisons that were reinserted. Because it
 * sits at project level, it can span several comparisons.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorComparisonsReinserted : ProjectRelatedFact
    {
        public SubcontractorComparisonsReinserted(Guid projectId, ISubcontractorComparison[] subcontractorComparisons)
                : base(projectId)
        {
            SubcontractorComparisons = subcontractorComparisons;
        }

        public ISubcontractorComparison[] SubcontractorComparisons { get; }
    }
}
