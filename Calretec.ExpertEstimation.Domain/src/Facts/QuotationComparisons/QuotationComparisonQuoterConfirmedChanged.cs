/*
 * Reports whether a quoter in a quotation comparison is now confirmed, giving the comparison id,
 * the quoter id and the new flag; unlike the factor, name and notes facts, it carries ids, not the
 * quoter model.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons
{
    public class QuotationComparisonQuoterConfirmedChanged : ProjectRelatedFact
    {
        public QuotationComparisonQuoterConfirmedChanged(Guid projectId, Guid quotationComparisonId, Guid quoterId, bool isConfirmed) : base(projectId)
        {            
            QuoterId = quoterId;
            IsConfirmed = isConfirmed;
            QuotationComparisonId = quotationComparisonId;
        }

        public Guid QuoterId { get; }
        public bool IsConfirmed { get; }
        public Guid QuotationComparisonId { get; }
    }
}
