/*
 * Groups one comparison's name and description with its quoters. Quoters starts as an empty array,
 * so readers can enumerate it without a null check unless null is later assigned.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate
{
    public sealed class QuotationComparisonIndependentCostEstimateComparisonModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public IReadOnlyCollection<QuotationComparisonIndependentCostEstimateQuoterModel> Quoters { get; set; } = System.Array.Empty<QuotationComparisonIndependentCostEstimateQuoterModel>();
    }
}
