/*
 * Choices for which cost estimate lines a report shows, each with a display description.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Enums;

public enum CostEstimateLineVisibility
{
    [Description("All")]
    All,
    [Description("All except excluded")]
    AllExceptExcluded,
    [Description("Summary")]
    Summary,
    [Description("No cost estimates")]
    NoCostEstimates
}
