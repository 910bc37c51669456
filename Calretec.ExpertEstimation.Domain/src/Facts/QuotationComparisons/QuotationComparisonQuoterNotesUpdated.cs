/*
 * Reports updated notes of a quoter within a quotation comparison; as with the name and factor
 * facts, only the quoter model and a fixed comparison id are carried, with no notes text.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterNotesUpdated : ProjectRelatedFact
    {
        public QuotationComparisonQuoterNotesUpdated(Guid projectId, Guid quotationComparisonId, IQuotationComparisonQuoterDomainModel quoter) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            Quoter = quoter;
        }

        public Guid QuotationComparisonId { get; }
        public IQuotationComparisonQuoterDomainModel Quoter { get; set; }
    }
}
