namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

/// <summary>
/// This is one post-margin adjustment row with no resource split. The three percentages are stored
/// as they were set and are not recalculated from Value here.
/// </summary>
public class ProjectSummaryReportPostAdjustmentItemModel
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
