namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

/// <summary>
///     Defines the
///     <see cref="ProjectSummaryReportProvisionalSumItemModel" />.
/// </summary>
public class ProjectSummaryReportProvisionalSumItemModel
{
    /// <summary>
    ///     Gets or sets the Description.
    /// </summary>
    public string Description { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the Value.
    /// </summary>
    public decimal Value { get; set; }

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
