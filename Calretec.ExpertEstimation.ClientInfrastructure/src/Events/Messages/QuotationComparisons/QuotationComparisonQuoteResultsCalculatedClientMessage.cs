using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    /// <summary>
    /// A HashSet holds each comparison id only once, so a handler never sees the same comparison
    /// twice in one message.
    /// </summary>
    public class QuotationComparisonQuoteResultsCalculatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Gets the updated comparisons.
        /// </summary>
        /// <value>
        /// The updated comparisons.
        /// </value>
        public HashSet<Guid> UpdatedComparisons { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuotationComparisonQuoteResultsCalculatedClientMessage"/> class.
        /// </summary>
        /// <param name="updatedComparisons">The updated comparisons.</param>
        public QuotationComparisonQuoteResultsCalculatedClientMessage(HashSet<Guid> updatedComparisons)
        {
            // The set is kept by reference. Changes the sender makes after publishing show through
            // to handlers.
            UpdatedComparisons = updatedComparisons;
        }
    }
}
