/*
 * Abstract base that adds a subcontractor id to the project id and comparison id inherited from
 * SubcontractorComparisonRelatedFact. SubcontractorItemRelatedFact builds on it.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public abstract class SubcontractorRelatedFact : SubcontractorComparisonRelatedFact
    {
        protected SubcontractorRelatedFact(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId) 
            : base(projectId, subcontractorComparisonId)
        {
            SubcontractorId = subcontractorId;
        }

        public Guid SubcontractorId { get; private set; }
    }
}
