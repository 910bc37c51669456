/*
 * Holds the data for a whole cost summary report: its line items, resource-type and direct totals,
 * and display options. These include flags for totals, rates, anticipated totals and page breaks,
 * and the columns to show.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary
{
  public class CostSummaryReportModel : ExpertEstimationReportModel
  {
    public IEnumerable<CostSummaryReportItemModel> Items { get; set; }

    public decimal? LabourTotal { get; set; }

    public decimal? PlantTotal { get; set; }

    public decimal? MaterialTotal { get; set; }

    public decimal? SubcontractTotal { get; set; }

    public decimal? OtherTotal { get; set; }

    public decimal? DirectTotal { get; set; }

    public bool ShowResourceTypeTotals { get; set; }

    public bool ShowResourceTypeRates { get; set; }

    public bool UseUserDefinedPageBreaks { get; set; }

    /// <summary>
    /// Arrays of column names; null and empty are distinct states that readers must handle.
    /// </summary>
    public string[] UserDefinedColumns { get; set; }

    public string[] DisplayedUnitColumns { get; set; }

    public IReadOnlyCollection<ItemSelectionModel> DisplayedCarbonFactors { get; set; }

    /// <summary>
    /// Keyed by unit name, as on the line model, but exposed as an interface type.
    /// </summary>
    public IDictionary<string, decimal> UnitTotals { get; set; }

    /// <summary>
    /// Flag which dictates whether totals based on anticipated rate usage should be shown
    /// </summary>
    public bool ShowAnticipatedTotals { get; set; }

    /// <summary>
    /// Keyed by Guid with a decimal usage amount for each key.
    /// </summary>
    public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }
  }
}
