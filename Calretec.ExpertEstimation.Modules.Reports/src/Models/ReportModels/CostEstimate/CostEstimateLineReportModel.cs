/*
 * Holds the data for one line of a cost estimate report as settable properties, with no behaviour
 * of its own. It combines the line's figures, per-resource-type totals and text-style flags with
 * optional links to a group resource and a matrix item.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
  public class CostEstimateLineReportModel : IFormatReportItems
  {
    public int LineNumber { get; set; }

    public string Name { get; set; }

    public string Formula { get; set; }

    /// <summary>
    /// Quantities, rates and totals are nullable, so an unset value stays distinct from zero.
    /// </summary>
    public decimal? Quantity { get; set; }

    public decimal? Production { get; set; }

    public decimal? Number { get; set; }

    public string ResourceName { get; set; }

    public string ResourceUnit { get; set; }

    public decimal? ResourceRate { get; set; }

    public decimal? Total { get; set; }

    /// <summary>
    /// These per-resource-type totals sit beside Total, but nothing here keeps them in step with
    /// it.
    /// </summary>
    public decimal? LabourTotal { get; set; }

    public decimal? MaterialTotal { get; set; }

    public decimal? PlantTotal { get; set; }

    public decimal? SubcontractTotal { get; set; }

    public decimal? OtherTotal { get; set; }

    public string CostEstimateCalulationMode { get; set; }

    public bool IsExcluded { get; set; }

    public bool IsSummaryLine { get; set; }

    public bool IsBold { get; set; }

    public bool IsItalics { get; set; }

    public bool IsUnderlined { get; set; }

    /// <summary>
    /// Uses the WPF media colour type; null means no highlight colour has been set.
    /// </summary>
    public Color? Highlight { get; set; }

    public GroupResourceReportModel GroupResource { get; set; }

    public MatrixItemReportModel MatrixItem { get; set; }

      /// <summary>
      /// Total composite rates for each resource.
      /// <para>Key = Resource Unit, Value = Total rate for that unit</para>
      /// </summary>
      public Dictionary<string, decimal> UnitTotals { get; set; }
  }
}
