/*
 * Sealed message listing ids of comparisons whose results were calculated; the collection is kept
 * as passed, so it is null or empty whenever the caller supplies that.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonResultsCalculatedClientMessage : ClientMessageBase
    {
        public SubcontractorComparisonResultsCalculatedClientMessage(IReadOnlyCollection<Guid> updatedComparisonIds)
        {
            UpdatedComparisonIds = updatedComparisonIds;
        }

        public IReadOnlyCollection<Guid> UpdatedComparisonIds { get; }
    }
}
