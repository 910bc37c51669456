/*
 * Sealed message naming by Guid the comparison that was added; the id is get-only after
 * construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsAddedClientMessage : ClientMessageBase
    {
        public SubcontractorComparisonsAddedClientMessage(Guid subcontractorComparisonId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
        }

        public Guid SubcontractorComparisonId { get; }
    }
}
