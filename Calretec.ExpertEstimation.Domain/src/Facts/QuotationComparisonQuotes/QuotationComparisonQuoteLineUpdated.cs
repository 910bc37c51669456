/*
 * Signals that a quote line was updated, identifying nothing beyond the owning project.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonQuoteLineUpdated : ProjectRelatedFact
    {
        public QuotationComparisonQuoteLineUpdated(Guid projectId) : base(projectId)
        {
        }
    }
}
