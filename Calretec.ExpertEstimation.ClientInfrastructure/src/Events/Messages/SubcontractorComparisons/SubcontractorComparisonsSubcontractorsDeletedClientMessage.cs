/*
 * Message naming one comparison and the ids of the subcontractors removed from it; unlike most
 * neighbouring comparison messages it is not sealed.
 */
using System;
using System.Collections.Generic;

// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public class SubcontractorComparisonsSubcontractorsDeletedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// The removed ids collection is stored as passed, without copying or a null check, and
        /// both values are get-only after construction.
        /// </summary>
        public SubcontractorComparisonsSubcontractorsDeletedClientMessage(Guid subcontractorComparisonId, IReadOnlyCollection<Guid> removedSubcontractorIds)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            RemovedSubcontractorIds = removedSubcontractorIds;
        }

        public Guid SubcontractorComparisonId { get; }

        public IReadOnlyCollection<Guid> RemovedSubcontractorIds { get; }
    }
}
