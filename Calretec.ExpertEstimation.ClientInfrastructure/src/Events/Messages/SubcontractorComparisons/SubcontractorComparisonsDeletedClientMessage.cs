/*
 * Sealed message carrying the set of deleted comparison ids; the ISet reference is stored as
 * passed, not copied, so later changes to that set show through the property.
 */
using System;
using System.Collections.Generic;

// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonsDeletedClientMessage : ClientMessageBase
    {
        public SubcontractorComparisonsDeletedClientMessage(ISet<Guid> comparisonIds)
        {
            ComparisonIds = comparisonIds;
        }

        public ISet<Guid> ComparisonIds { get; }
    }
}
