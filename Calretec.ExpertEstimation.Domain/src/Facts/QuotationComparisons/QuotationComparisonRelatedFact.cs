/*
 * Serves as the base for facts about a whole quotation comparison: it forwards the project id to
 * ProjectRelatedFact and exposes the comparison model read-only to subclasses and listeners.
 */
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonRelatedFact : ProjectRelatedFact
    {        
        public QuotationComparisonRelatedFact(Guid projectId, IQuotationComparisonDomainModel quotationComparison) : base(projectId)
        {
            QuotationComparison = quotationComparison;
        }        

        public IQuotationComparisonDomainModel QuotationComparison { get;}
    }
}
