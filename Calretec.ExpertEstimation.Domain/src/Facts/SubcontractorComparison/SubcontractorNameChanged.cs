/*
 * Sealed subcontractor-level fact that holds the subcontractor's new name. It is get-only and not
 * validated.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorNameChanged : SubcontractorRelatedFact
    {
        public string Name { get; }

        public SubcontractorNameChanged(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, string name) 
            : base(projectId, subcontractorComparisonId, subcontractorId)
        {
            Name = name;
        }
    }
}
