/*
 * Announces a new quotation comparison; the shared base class holds the comparison model, so this
 * class adds no members.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonCreated : QuotationComparisonRelatedFact
    {
        public QuotationComparisonCreated(Guid projectId, IQuotationComparisonDomainModel quotationComparison) : base(projectId, quotationComparison)
        {
        }
    }
}
