/*
 * Delivers newly calculated quotation comparison results for a project as an array; the array
 * reference is kept as passed, so any later change the caller makes to it shows through.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonQuoteResultsCalculated : ProjectRelatedFact
    {        
        public QuotationComparisonQuoteResultsCalculated(Guid projectId, IQuotationComparisonCalculationResultDomainModel[] results) : base(projectId)
        {
            Results = results;
        }

        public IQuotationComparisonCalculationResultDomainModel[] Results { get; }
    }
}
