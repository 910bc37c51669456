/*
 * Reports quoters added to one quotation comparison as an array of quoter models; the comparison
 * id is fixed while the array property can be replaced, and the array is stored as passed.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuotersAdded : ProjectRelatedFact
    {        
        public QuotationComparisonQuotersAdded(Guid projectId, Guid quotationComparisonId ,IQuotationComparisonQuoterDomainModel[] quoters) : base(projectId)
        {
            QuotationComparisonId = quotationComparisonId;
            Quoters = quoters;
        }

        public Guid QuotationComparisonId { get; }
        public IQuotationComparisonQuoterDomainModel[] Quoters { get; set; }
    }
}
