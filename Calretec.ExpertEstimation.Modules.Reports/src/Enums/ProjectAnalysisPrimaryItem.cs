/*
 * Primary cost categories for project analysis, each with a display description. Grouping is the
 * only member without a Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Enums;

public enum ProjectAnalysisPrimaryItem
{
    [Description("Direct Costs")]
    Direct,
    [Description("Overhead Costs")]
    Overhead,
    [Description("Risk & Opportunities")]
    RiskAndOpportunities,
    [Description("Preadjustments")]
    Preadjustments,
    [Description("Estimated Costs")]
    EstimatedCosts,
    [Description("Margin")]
    Margin,
    [Description("Other")]
    Other,
    [Description("Project Total")]
    ProjectTotal,
    Grouping
}
