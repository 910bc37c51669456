/*
 * Lists the project areas that messages are grouped under, and most members carry a Description
 * attribute with a spaced display name. The values are implicit and start at zero, so adding or
 * reordering members changes the numbers of the members that follow.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    public enum ProjectMessageHeading
    {
        [Description("Base Resources")]
        BaseResources,
        [Description("Group Resources")]
        GroupResources,
        [Description("Direct Cost Schedule")]
        DirectCostSchedule,
        [Description("Overhead Cost Schedule")]
        OverheadCostSchedule,
        [Description("Cost Estimates")]
        CostEstimates,
        [Description("Take Off")]
        TakeOff,
        [Description("Global Defines")]
        GlobalDefines,
        /// <summary>
        /// Currency, Spreading and Metrics are the only members without a Description attribute, so
        /// code that reads that attribute finds none on them.
        /// </summary>
        Currency,
        [Description("Linked Projects")]
        LinkedProjects,
        [Description("Resource Calculation Sheet")]
        ResourceCalculationSheet,
        /// <summary>
        /// The display text here is longer than the member name and mentions resource calculation.
        /// </summary>
        [Description("Resource Calculation Template Calendar")]
        TemplateCalendar,
        [Description("Quotation Comparison")]
        QuotationComparison,
        [Description("Subcontractor Comparison")]
        SubcontractorComparison,
        Spreading,
        [Description("Code Sets")]
        CodeSets,
        [Description("Cash Flow")]
        CashFlow,
        [Description("To Do List")]
        ToDoList,
        [Description("Resource Policy")]
        ResourcePolicy,
        Metrics,
		[Description("Matrix Items")]
		MatrixItems,
        [Description("Managed Defines")]
        ManagedDefines
    }
}
