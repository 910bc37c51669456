/*
 * Sealed fact carrying one parent id for a project; ParentId is get-only and set once by the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    public sealed class CostEstimateGlobalDefinesChanged : ProjectRelatedFact
    {
        public CostEstimateGlobalDefinesChanged(Guid projectId, Guid parentId) : base(projectId)
        {
            ParentId = parentId;
        }

        public Guid ParentId { get; }
    }
}
