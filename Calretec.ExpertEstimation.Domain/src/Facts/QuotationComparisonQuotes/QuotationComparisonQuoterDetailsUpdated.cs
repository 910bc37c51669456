/*
 * Reports updated quoter details within a single quotation comparison, carrying the comparison id
 * and the quoter domain model; both properties are set only in the constructor.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonQuoterDetailsUpdated : ProjectRelatedFact
    {
        public Guid QuotationComparisonId { get; }
        public IQuotationComparisonQuoterDomainModel QuoterDomainModel { get; }

        public QuotationComparisonQuoterDetailsUpdated(Guid projectId, Guid quotationComparisonId, IQuotationComparisonQuoterDomainModel quoterDomainModel) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            QuoterDomainModel = quoterDomainModel;
        }
    }
}
