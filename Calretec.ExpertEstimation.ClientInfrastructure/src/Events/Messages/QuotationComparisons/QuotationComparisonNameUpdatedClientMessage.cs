/*
 * Carries the Guids of comparisons whose name changed; the array reference is fixed once the
 * constructor runs.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonNameUpdatedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedComparisonIds { get; }

        public QuotationComparisonNameUpdatedClientMessage(Guid[] updatedComparisonIds)
        {
            UpdatedComparisonIds = updatedComparisonIds;
        }
    }
}
