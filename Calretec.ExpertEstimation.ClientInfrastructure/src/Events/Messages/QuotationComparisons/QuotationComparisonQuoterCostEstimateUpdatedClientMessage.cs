/*
 * Carries one quoter Guid whose cost estimate was updated, held in a publicly settable property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonQuoterCostEstimateUpdatedClientMessage : ClientMessageBase
    {
        public QuotationComparisonQuoterCostEstimateUpdatedClientMessage(Guid quoterId)
        {
            QuoterId = quoterId;
        }

        public Guid QuoterId { get; set; }
    }
}
