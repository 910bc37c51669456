/*
 * Sealed comparison-level fact that holds the id of the subcontractor now selected for the
 * comparison. Nothing here checks that this id belongs to the comparison.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorComparisonSelectedSubcontractorIdChanged : SubcontractorComparisonRelatedFact
    {
        public Guid SelectedSubcontractorId { get; }

        public SubcontractorComparisonSelectedSubcontractorIdChanged(Guid projectId, 
            Guid subcontractorComparisonId, 
            Guid selectedSubcontractorId) : base(projectId, subcontractorComparisonId)
        {
            SelectedSubcontractorId = selectedSubcontractorId;
        }
    }
}
