/*
 * Carries only the project id, handed to ProjectRelatedFact, with no members of its own
 * identifying the line.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonQuoteLineAdded : ProjectRelatedFact
    {
        public QuotationComparisonQuoteLineAdded(Guid projectId) : base(projectId)
        {
        }
    }
}
