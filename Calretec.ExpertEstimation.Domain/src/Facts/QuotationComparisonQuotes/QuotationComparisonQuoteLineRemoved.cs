/*
 * Signals that a quote line was removed, naming only the project it belongs to.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonQuoteLineRemoved : ProjectRelatedFact
    {
        public QuotationComparisonQuoteLineRemoved(Guid projectId) : base(projectId)
        {
        }
    }
}
