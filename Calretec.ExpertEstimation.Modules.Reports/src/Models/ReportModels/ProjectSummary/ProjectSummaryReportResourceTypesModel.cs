namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;

/// <summary>
///     Defines the
///     <see cref="ProjectSummaryReportResourceTypesModel" />.
/// </summary>
public class ProjectSummaryReportResourceTypesModel
{
    /// <summary>
    ///     Gets or sets the Labour total value.
    /// </summary>
    public decimal LabourTotal { get; set; }

    /// <summary>
    ///     Gets or sets the Material total value.
    /// </summary>
    public decimal MaterialTotal { get; set; }

    /// <summary>
    ///     Gets or sets the Plant total value.
    /// </summary>
    public decimal PlantTotal { get; set; }

    /// <summary>
    ///     Gets or sets the SubcontractTotal total value.
    /// </summary>
    public decimal SubcontractTotal { get; set; }

    /// <summary>
    ///     Gets or sets the Other total value.
    /// </summary>
    public decimal OtherTotal { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the direct
    ///     labour is averaged.
    /// </summary>
    public bool AveragedDirectLabour { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the direct
    ///     material is averaged.
    /// </summary>
    public bool AveragedDirectMaterial { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the direct
    ///     plant is averaged.
    /// </summary>
    public bool AveragedDirectPlant { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the direct
    ///     subcontract is averaged.
    /// </summary>
    public bool AveragedDirectSubcontract { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the direct
    ///     other is averaged.
    /// </summary>
    public bool AveragedDirectOther { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the overhead
    ///     labour is averaged.
    /// </summary>
    public bool AveragedOverheadLabour { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the overhead
    ///     material is averaged.
    /// </summary>
    public bool AveragedOverheadMaterial { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the overhead
    ///     plant is averaged.
    /// </summary>
    public bool AveragedOverheadPlant { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the overhead
    ///     subcontract is averaged.
    /// </summary>
    public bool AveragedOverheadSubcontract { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the overhead
    ///     other is averaged.
    /// </summary>
    public bool AveragedOverheadOther { get; set; }
}
