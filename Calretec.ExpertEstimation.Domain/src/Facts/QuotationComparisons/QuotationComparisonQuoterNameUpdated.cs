/*
 * Reports a renamed quoter within a quotation comparison; there is no separate name field, only
 * the quoter model beside a fixed comparison id, and the quoter property stays publicly settable.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterNameUpdated : ProjectRelatedFact
    {
        public QuotationComparisonQuoterNameUpdated(Guid projectId, Guid quotationComparisonId, IQuotationComparisonQuoterDomainModel quoter) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            Quoter = quoter;
        }

        public Guid QuotationComparisonId { get; }
        public IQuotationComparisonQuoterDomainModel Quoter { get; set; }
    }
}
