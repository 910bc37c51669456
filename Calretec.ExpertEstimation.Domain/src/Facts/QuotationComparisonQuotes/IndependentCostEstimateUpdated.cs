/*
 * Reports an updated independent cost estimate within a quotation comparison, carrying the quoter
 * model and a separate quoter id; the id is read-only, while the model can be replaced after
 * construction.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class IndependentCostEstimateUpdated : ProjectRelatedFact
    {
        public IndependentCostEstimateUpdated(Guid projectId, IQuotationComparisonQuoterDomainModel quotationComparisonQuoter, Guid quoterId) : base(projectId)
        {
            QuotationComparisonQuoter = quotationComparisonQuoter;
            QuoterId = quoterId;
        }

        public IQuotationComparisonQuoterDomainModel QuotationComparisonQuoter { get; set; }
        public Guid QuoterId { get; }
    }
}
