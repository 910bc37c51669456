using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// No explicit values, so CostAndIncome is 0 and is the default.
    /// The allocation kinds after Income are what the domain, the clipboard and the reports name allocations by.
    /// </summary>
    public enum CodeAllocationType
    {
        [Description("Cost And Income")] CostAndIncome,
        [Description("Cost")] Cost,
        [Description("Income")] Income,
        [Description("Resource")] Resource,
        [Description("Overhead Cost")] OverheadCost,
        [Description("Row Related Resource")] RowRelatedResource,
        [Description("Group Resource Estimate Line Allocation")] GroupResourceEstimateLineAllocation,
        [Description("Spread")] Spread,
        [Description("Estimated")] Estimated,
        [Description("Common Cost")] CommonCost,
        [Description("Resource Code Allocation")] ResourceCodeAllocation,
        [Description("Matrix Template Cost Estimate Line Allocation")] MatrixTemplateCostEstimateLineAllocation,
        [Description("Removed")] Removed,
        [Description("Overheads")] Overheads,
        [Description("Endogenous")] Endogenous,
        [Description("Allocated")] Allocated
    }
}
