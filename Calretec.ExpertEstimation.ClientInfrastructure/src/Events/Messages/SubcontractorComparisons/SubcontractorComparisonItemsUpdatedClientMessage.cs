/*
 * Sealed message naming by Guid the comparison whose items were updated; the id is get-only after
 * construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonItemsUpdatedClientMessage : ClientMessageBase
    {
        public SubcontractorComparisonItemsUpdatedClientMessage(Guid subcontractorComparisonId)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
        }

        public Guid SubcontractorComparisonId { get; }
    }
}
