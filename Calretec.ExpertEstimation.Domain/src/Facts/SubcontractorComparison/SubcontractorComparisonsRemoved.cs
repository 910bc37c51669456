/*
 * Sealed project fact for removed subcontractor comparisons. It also carries a flag, passed by the
 * caller, that tells whether the project still has comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorComparisonsRemoved : ProjectRelatedFact
    {
        public SubcontractorComparisonsRemoved(Guid projectId, IEnumerable<ISubcontractorComparison> subcontractorComparisons, bool hasSubcontractorComparisons) : base(projectId)
        {
            // A null sequence is rejected at once. An empty sequence is allowed and gives an empty
            // array.
            if (subcontractorComparisons == null)
            {
                throw new ArgumentNullException(nameof(subcontractorComparisons));
            }

            HasSubcontractorComparisons = hasSubcontractorComparisons;
            // ToArray reads the sequence once and keeps a snapshot, so later changes to the source
            // collection, or lazy queries run again, do not change this fact.
            SubcontractorComparisons = subcontractorComparisons.ToArray();
        }

        public ISubcontractorComparison[] SubcontractorComparisons { get; }
        public bool HasSubcontractorComparisons { get; }
    }
}
