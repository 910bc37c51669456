/*
 * Sealed message naming the comparison and the subcontractor that was added to it; both ids are
 * get-only.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsSubcontractorAddedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Comparison id comes first, then the added subcontractor's id; both are Guids, so swapped
        /// arguments still compile.
        /// </summary>
        public SubcontractorComparisonsSubcontractorAddedClientMessage(Guid subcontractorComparisonId, Guid subcontractorId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorId = subcontractorId;
        }

        public Guid SubcontractorComparisonId { get; }

        public Guid SubcontractorId { get; }
    }
}
