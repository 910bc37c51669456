/*
 * Sealed client message listing which subcontractors in one comparison had their item details
 * updated; the comparison id and the read-only id collection are set in the constructor behind
 * get-only properties.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorItemDetailsUpdatedClientMessage : ClientMessageBase
    {
        public SubcontractorItemDetailsUpdatedClientMessage(Guid subcontractorComparisonId, IReadOnlyCollection<Guid> updatedSubcontractorIds)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            UpdatedSubcontractorIds = updatedSubcontractorIds;
        }

        /// <summary>
        /// Gets the subcontractor scope resource comparison id (not the inner resource).
        /// </summary>
        public Guid SubcontractorComparisonId { get; }

        /// <summary>
        /// Holds subcontractor ids, distinct from SubcontractorComparisonId; the collection is
        /// stored as given, without copying.
        /// </summary>
        public IReadOnlyCollection<Guid> UpdatedSubcontractorIds { get; }
    }
}
