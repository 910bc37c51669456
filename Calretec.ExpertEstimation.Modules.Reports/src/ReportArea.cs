/*
 * Areas that group the available reports: project, submission, cost schedule, resources and codes.
 * Each area carries a short Description.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports;

public enum ReportArea
{
    [Description("Lists the available Project reports.")]
    Project,
    [Description("Lists the available Submission reports.")]
    Submission,
    [Description("Lists the available Cost Schedule reports.")]
    CostSchedule,
    [Description("Lists the available Resource reports.")]
    Resources,
    [Description("Lists the available Code reports.")]
    Codes
}
