/*
 * Abstract base in a chain: ProjectRelatedFact, then this class, then SubcontractorRelatedFact,
 * then SubcontractorItemRelatedFact. It adds the comparison id at this level.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public abstract class SubcontractorComparisonRelatedFact : ProjectRelatedFact
    {
        protected SubcontractorComparisonRelatedFact(Guid projectId, Guid subcontractorComparisonId) : base(projectId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
        }

        public Guid SubcontractorComparisonId { get; }
    }
}
