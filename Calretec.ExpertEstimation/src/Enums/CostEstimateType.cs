/*
 * Kinds of cost estimate, each with an explicit value from 0 to 6 and a Description caption.
 * Because the values are written out, reordering the members keeps every member's number fixed,
 * whereas inserting a member between implicitly numbered ones would shift them.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CostEstimateType
    {
        [Description("Direct Cost Item Cost Estimate")] DirectCostEstimate = 0,
        [Description("Overhead Cost Item Cost Estimate")] OverheadCostEstimate = 1,
        [Description("Group Resource Cost Estimate")] GroupResourceCostEstimate = 2,
        [Description("Quotation Comparison Independent Cost Estimate")] QuotationComparisonIndependentCostEstimate = 3,
        [Description("Subcontractor Item Cost Estimate")] SubcontractorComparisonItemCostEstimate = 4,
        [Description("Subcontractor Independent Cost Estimate")] SubcontractorComparisonIndependentCostEstimate = 5,
        [Description("Matrix Item Cost Estimate")] MatrixItemCostEstimate = 6
    }
}
