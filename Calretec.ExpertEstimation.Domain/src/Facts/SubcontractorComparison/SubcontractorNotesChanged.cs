/*
 * Sealed subcontractor-level fact that holds the subcontractor's new notes text. It is get-only
 * and not validated.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorNotesChanged : SubcontractorRelatedFact
    {
        public string Notes { get; }
        
        public SubcontractorNotesChanged(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, string notes) 
            : base(projectId, subcontractorComparisonId, subcontractorId)
        {
            Notes = notes;
        }
    }
}
