/*
 * Signals a renamed quotation comparison; like the description fact, it carries only the
 * comparison model held by the base class.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonNameChanged : QuotationComparisonRelatedFact
    {        
        public QuotationComparisonNameChanged(Guid projectId, IQuotationComparisonDomainModel quotationComparison) : base(projectId, quotationComparison)
        {
        }
    }
}
