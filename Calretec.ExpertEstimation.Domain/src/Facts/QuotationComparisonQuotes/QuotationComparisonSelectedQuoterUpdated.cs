/*
 * Reports that a quotation comparison now has a different selected quoter, giving the comparison
 * id and the new quoter's id but not the previously selected one.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonSelectedQuoterUpdated : ProjectRelatedFact
    {
        public QuotationComparisonSelectedQuoterUpdated(Guid projectId, Guid quotationComparisonId, Guid newSelectedQuoterId) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            NewSelectedQuoterId = newSelectedQuoterId;
        }        

        public Guid QuotationComparisonId { get;  }
        public Guid NewSelectedQuoterId { get; }
    }
}
