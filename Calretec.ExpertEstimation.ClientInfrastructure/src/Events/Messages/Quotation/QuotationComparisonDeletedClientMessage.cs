using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation
{
    /// <summary>
    /// Several comparisons can be deleted at once. The ids are listed in a single message.
    /// </summary>
    public class QuotationComparisonDeletedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Gets the removed quotation ids.
        /// </summary>
        /// <value>
        /// The removed quotation ids.
        /// </value>
        public Guid[] RemovedQuotationIds { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuotationComparisonDeletedClientMessage"/> class.
        /// </summary>
        /// <param name="removedQuotationIds">The removed quotation ids.</param>
        public QuotationComparisonDeletedClientMessage(Guid[] removedQuotationIds)
        {
            // A null or empty array is stored unchecked. Handlers must allow for either.
            RemovedQuotationIds = removedQuotationIds;
        }
    }
}
