/*
 * Sealed comparison-level fact that keeps only the ids of removed subcontractors, not the objects
 * themselves.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorsRemoved : SubcontractorComparisonRelatedFact
    {
        public SubcontractorsRemoved(Guid projectId, Guid subcontractorComparisonId, ISubcontractor[] removedSubcontractors) 
            : base(projectId, subcontractorComparisonId)
        {
            // Rejects a null array. An empty array gives an empty id array.
            if (removedSubcontractors == null)
            {
                throw new ArgumentNullException(nameof(removedSubcontractors));
            }

            // Ids keep the input order. For example, subcontractors A and B give the array [A.Id,
            // B.Id]. A null element throws inside the lambda.
            RemovedSubcontractorIds = removedSubcontractors.Select(item => item.Id).ToArray();
        }
        
        public Guid[] RemovedSubcontractorIds { get; private set; }
    }
}
