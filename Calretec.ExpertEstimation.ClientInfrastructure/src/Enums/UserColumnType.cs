/*
 * Two plain enums without labels: whether a user column sits on schedules or resources, and which
 * section a user macro context names.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    public enum UserColumnType
    {
        Schedule, 
        Resource
    }

    /// <summary>
    /// Ten sections, numbered 0 to 9 in declared order, spanning schedules, cost estimates and
    /// calculation sheets.
    /// </summary>
    public enum UserMacroSectionContext
    {
        DirectCostSchedule,
        OverheadCostSchedule,
        DirectCostEstimate,
        OverheadCostEstimate,
        GroupResourceCostEstimate,
        SubcontractorComparisonCostEstimate,
        QuotationComparisonCostEstimate,
        MatrixItemCostEstimateTemplate,
        TakeOffCalculationSheet,
        ResourceCalculationSheet
    }
}    
