/*
 * Sealed subcontractor-level fact that holds the new excluded state. The comparison id parameter
 * is passed on as the base's comparison id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorIsExcludedChanged : SubcontractorRelatedFact
    {
        public SubcontractorIsExcludedChanged(Guid projectId, Guid comparisonId, Guid subcontractorId, bool isExcluded) 
            : base(projectId, comparisonId, subcontractorId)
        {
            IsExcluded = isExcluded;
        }

        public bool IsExcluded { get; }
    }
}
