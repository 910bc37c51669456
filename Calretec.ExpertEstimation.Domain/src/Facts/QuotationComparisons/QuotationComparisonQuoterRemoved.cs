/*
 * Reports that one quoter was removed, carrying its model and the project id but no comparison id,
 * unlike the plural removal fact.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterRemoved : ProjectRelatedFact
    {
        public QuotationComparisonQuoterRemoved(Guid projectId, IQuotationComparisonQuoterDomainModel quoter) : base(projectId)
        {
            Quoter = quoter;
        }

        public IQuotationComparisonQuoterDomainModel Quoter { get;}
    }
}
