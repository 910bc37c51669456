/*
 * Sealed subcontractor-level fact that holds only the three ids. It marks a change to the
 * subcontractor's items.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorItemsChanged : SubcontractorRelatedFact
    {
        public SubcontractorItemsChanged(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId) 
            : base(projectId, subcontractorComparisonId, subcontractorId)
        {}
    }
}
