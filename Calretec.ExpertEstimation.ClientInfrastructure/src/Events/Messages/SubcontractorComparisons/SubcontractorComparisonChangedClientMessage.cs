/*
 * Sealed message naming by Guid the comparison that changed; the id is get-only, so it is fixed
 * once constructed.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonChangedClientMessage : ClientMessageBase
    {
        public Guid SubcontractorComparisonId { get; }

        public SubcontractorComparisonChangedClientMessage(Guid subcontractorComparisonId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
        }
    }
}
