/*
 * Identifies one resource row in a quotation comparison by its own Id, the resource it points to,
 * and its line number. QuotedQuantity may be null, so readers must handle a missing quantity.
 */
using System;

namespace Calretec.ExpertEstimation.Models.Calculation.QuotationComparison
{
    public class QuotationComparisonResourceCalculationModel
    {
        public QuotationComparisonResourceCalculationModel(Guid id, Guid resourceId, decimal? quotedQuantity, int lineNumber)
        {
            Id = id;
            ResourceId = resourceId;
            QuotedQuantity = quotedQuantity;
            LineNumber = lineNumber;
        }

        public Guid Id { get; }
        public Guid ResourceId { get; }
        public decimal? QuotedQuantity { get; }
        public int LineNumber { get; }
    }
}
