/*
 * Group areas with display metadata. Every member except None carries a Description text. The
 * report-list members Project, Submission, CostSchedule, Resources, Codes, Comparisons, Spreading
 * and ProjectDetails also carry an Icon attribute that names their image key.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

public enum GroupArea
{
    /// <summary>
    /// None is the first member, so it is the value 0 that an unset GroupArea holds.
    /// </summary>
    None,
    [Description("View Estimate.")]
    CostEstimate,
    [Description("Lists the available Schedule Item states that can be set.")]
    CostScheduleItemState,
    [Description("Lists the available Base Resource states that can be set.")]
    BaseResourceState,
    [Description("Lists the available Group Resource states that can be set.")]
    GroupResourceState,
    [Description("Lists the available Modes to convert this Cost Estimate.")]
    Mode,
    [Description("Lists the available periods in which results can be displayed.")]
    PeriodLength,
    [Description("Lists the available ways in which this Estimate Represents the Schedule Item value.")]
    Total,
    /// <summary>
    /// Icon comes from the Ribbon namespace imported above and takes one string key.
    /// </summary>
    [Description("Lists the available Project reports."), Icon("ProjectReports")]
    Project,
    [Description("Lists the available Submission reports."), Icon("SubmissionReports")]
    Submission,
    [Description("Lists the available Cost Schedule reports."), Icon("CostScheduleReports")]
    CostSchedule,
    [Description("Lists the available Resource reports."), Icon("ResourcesReports")]
    Resources,
    [Description("Lists the available Code reports."), Icon("CodesReports")]
    Codes,
    [Description("Lists the available Comparison reports."), Icon("ComparisonReports")]
    Comparisons,
    /// <summary>
    /// Paste, Insert and Create have a Description but no Icon.
    /// </summary>
    [Description("Paste the clipboard contents into this grid.")]
    Paste,
    [Description("Insert Item.")]
    Insert,
    [Description("Lists the available Spread calculation reports."), Icon("SpreadingReports")]
    Spreading,
    /// <summary>
    /// Uses the same SpreadingReports icon key as Spreading.
    /// </summary>
    [Description("Lists the available Project detail reports."), Icon("SpreadingReports")]
    ProjectDetails,
    [Description("Lists the saved report configurations.")]
    SavedReportConfigurations,
    [Description("Creates elements based on the selected items.")]
    Create,
    /// <summary>
    /// The underlying numbers follow declaration order, so a member inserted earlier shifts the
    /// numbers of every member after it.
    /// </summary>
    [Description("Lists the available Display types for a Resource Usage Tree.")]
    Display
}
