/*
 * Sources a cost estimate can come from, numbered 0 to 7; Unknown is 0 and so the default.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum CostEstimateSource
    {
        Unknown,
        DirectCostSchedule,
        OverheadCostSchedule,
        GroupResource,
        MatrixItemTemplate,
        QuotationComparison,
        SubcontractorComparison,
        SubcontractorComparisonItem,
    }
}
