/*
 * Identifies one quote within a quotation comparison by a pair of Guids: the comparison and the
 * quoter. Both are fixed at construction and are read-only afterwards.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewActivators.QuotationComparisons
{
    /// <summary>
    /// Opens the quote of one quoter of a quotation comparison.
    /// </summary>
    public class QuotationComparisonQuoteActivationContext : IActivationContext
    {
        public QuotationComparisonQuoteActivationContext(Guid quotationComparisonId, Guid quoterId)
        {
            QuotationComparisonId = quotationComparisonId;
            QuoterId = quoterId;
        }

        public Guid QuotationComparisonId { get; }

        public Guid QuoterId { get; }
    }
}
