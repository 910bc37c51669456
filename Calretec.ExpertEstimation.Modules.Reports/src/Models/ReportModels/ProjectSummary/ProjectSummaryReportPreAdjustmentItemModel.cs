namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

/// <summary>
/// This is one pre-margin adjustment row. Value sits next to a split over labour, material, plant,
/// subcontractor and other. Nothing here makes the split add up to Value, and the DC, TC and CV
/// percentages are stored rather than derived.
/// </summary>
public class ProjectSummaryReportPreAdjustmentItemModel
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
