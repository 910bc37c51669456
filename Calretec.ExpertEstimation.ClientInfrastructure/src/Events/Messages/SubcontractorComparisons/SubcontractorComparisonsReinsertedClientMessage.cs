/*
 * Sealed message holding the array of reinserted comparison ids, assigned by an expression-bodied
 * constructor; the property is get-only but the array itself is not copied.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsReinsertedClientMessage : ClientMessageBase
    {
        public SubcontractorComparisonsReinsertedClientMessage(Guid[] reinsertedComparisonIds) => ReinsertedComparisonIds = reinsertedComparisonIds;

        public Guid[] ReinsertedComparisonIds { get; }
    }
}
