namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

/// <summary>
/// This is one risk and opportunity row with the same shape as a pre-margin adjustment row: a
/// Value, a split by resource type, and DC, TC and CV percentages. All of them are supplied by the
/// caller, and this class does not check that they agree with each other.
/// </summary>
public class ProjectSummaryReportRiskAndOpportunityItemModel
{
    /// <summary>
    ///     Gets or sets the Name.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the Value.
    /// </summary>
    public decimal Value { get; set; }

    /// <summary>
    ///     Gets or sets the Labour.
    /// </summary>
    public decimal Labour { get; set; }

    /// <summary>
    ///     Gets or sets the Material.
    /// </summary>
    public decimal Material { get; set; }

    /// <summary>
    ///     Gets or sets the Plant.
    /// </summary>
    public decimal Plant { get; set; }

    /// <summary>
    ///     Gets or sets the Subcontractor.
    /// </summary>
    public decimal Subcontractor { get; set; }

    /// <summary>
    ///     Gets or sets the Other.
    /// </summary>
    public decimal Other { get; set; }

    /// <summary>
    ///     Gets or sets the PercentageDC.
    /// </summary>
    public decimal PercentageDC { get; set; }

    /// <summary>
    ///     Gets or sets the PercentageTC.
    /// </summary>
    public decimal PercentageTC { get; set; }

    /// <summary>
    ///     Gets or sets the PercentageCV.
    /// </summary>
    public decimal PercentageCV { get; set; }
}
