/*
 * Signals a changed comparison description; this fact carries no description string of its own,
 * only the comparison model held by the base class.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonDescriptionChanged : QuotationComparisonRelatedFact
    {        
        public QuotationComparisonDescriptionChanged(Guid projectId, IQuotationComparisonDomainModel quotationComparison) : base(projectId, quotationComparison)
        {
        }
    }
}
