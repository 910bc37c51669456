using System.ComponentModel;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    /// <summary>
    /// Each member's Description text is the label shown to users as the message source; members
    /// without one fall back to their own name wherever the description is read.
    /// </summary>
    public enum ProjectMessageSource
    {
        [Description("Project")]
        Project,

        [Description("Linked Projects")]
        LinkedProjects,

        [Description("Project Currencies")]
        ProjectCurrencies,

        [Description("Global Defines")]
        GlobalDefinesMetadata,

        [Description("Direct Cost Schedule")]
        DirectCostSchedule,

        [Description("Direct Cost Estimate")]
        DirectCostEstimate,

        [Description("Overhead Cost Schedule")]
        OverheadCostSchedule,

        [Description("Overhead Cost Estimate")]
        OverheadCostEstimate,

        [Description("Resources")]
        Resources,

        /// <summary>
        /// Shares the "Resources" label with Resources, so the label alone cannot tell the two
        /// sources apart.
        /// </summary>
        [Description("Resources")]
        ResourcesMetadata,

        [Description("Resource Templates")]
        ResourceTemplates,

        [Description("Metric Calculation Sheet")]
        MetricCalculationSheet,

        [Description("Matrix Item Cost Estimate")]
        MatrixItem,

        [Description("Code Set Allocations")]
        CodeSetAllocations,

        [Description("Take Off")]
        TakeOff,

        [Description("Spread Allocation")]
        SpreadAllocation,

        [Description("Quotation Comparison")]
        QuotationComparison,

        [Description("Subcontractor Comparison")]
        SubcontractorComparison,

        [Description("Subcontractor Comparison Subcontractor Cost Estimate")]
        SubcontractorComparisonCostEstimate,

        [Description("Subcontractor Comparison Subcontractor Item Cost Estimate")]
        SubcontractorComparisonItemCostEstimate,

        [Description("Spread Group")]
        SpreadGroup,

        [Description("Cash Flow")]
        CashFlow,

        [Description("Cash Flow Resource Usage")]
        CashFlowResourceUsage,

        [Description("Spreading")]
        Spread,

        [Description("Spread Nomination")]
        SpreadNomination,

        /// <summary>
        /// Shares the "Cash Flow" label with CashFlow; compare the enum value, not the label.
        /// </summary>
        [Description("Cash Flow")]
        CashFlowOptions,

        [Description("To Do List")]
        TodoList,

        /// <summary>
        /// Policies and Escalation carry no Description attribute.
        /// </summary>
        Policies,

        Escalation,

        [Description("Server Policies")]
        ServerPolicies,

        [Description("Managed Defines")]
        ManagedDefinesMetadata,

        [Description("Metric")]
        Metric,

        [Description("Resource Calculation Sheet")]
        ResourceCalculationSheet,

        /// <summary>
        /// Formula and calculation errors of overhead cost schedule lines, kept apart from the
        /// other overhead cost schedule messages that the schedule calculation replaces.
        /// </summary>
        [Description("Overhead Cost Schedule")]
        OverheadCostSchedule_Exception,

        /// <summary>
        /// Group resource messages, replaced apart from the other resource messages.
        /// </summary>
        [Description("Group Resources")]
        GroupResources,

        /// <summary>
        /// Global defines linked to a spreadsheet named cell that is missing or holds another value.
        /// </summary>
        [Description("Global Defines")]
        ExcelLinkedValuesDiff,

        /// <summary>
        /// Resource base and sell rates linked to a spreadsheet named cell that is missing or
        /// holds another value.
        /// </summary>
        [Description("Resources")]
        SpreadsheetValuesTypes,
    }
}
