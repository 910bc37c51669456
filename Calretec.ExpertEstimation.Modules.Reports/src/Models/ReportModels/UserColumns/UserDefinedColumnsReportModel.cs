/*
 * Models a report that breaks costs down by the values of one user-defined column. Each result row
 * gives one value's labour, material, plant, subcontract and other costs, cost and sell totals
 * with their percentages, item count and unit totals; the report model adds grand totals and the
 * displayed unit columns.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.UserColumns;
public class UserDefinedColumnResultReportModel
{
    public string Value { get; set; }
    public decimal Labour { get; set; }
    public decimal Material { get; set; }
    public decimal Plant { get; set; }
    public decimal Subcontract { get; set; }
    public decimal Other { get; set; }
    public decimal CostTotal { get; set; }
    public decimal PercentOfCost { get; set; }
    public decimal SellTotal { get; set; }
    public decimal PercentOfSell { get; set; }
    public decimal ItemCount { get; set; }
    public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }

    /// <summary>
    /// Unlike the spread-results lookup, UnitTotals must be set here; a present unit returns its
    /// invariant text, so 3.250m gives "3.250", and an absent one returns an empty string.
    /// </summary>
    public string GetUnitTotal(string unit)
    {
        return UnitTotals.TryGetValue(unit, out var total) == true
            ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : string.Empty;
    }
}

public class UserDefinedColumnsReportModel : ExpertEstimationReportModel
{
    /// <summary>
    /// The given ReportInfoModel becomes the base ReportInformation, so the report settings are in
    /// place from construction.
    /// </summary>
    public UserDefinedColumnsReportModel(ReportInfoModel infoModel)
    {
        ReportInformation = infoModel;
    }
    public string UserDefinedColumnName { get; set; }
    public string UserDefinedColumnDescription { get; set; }
    public IReadOnlyCollection<UserDefinedColumnResultReportModel> Results { get; set; }
    public decimal LabourTotal { get; set; }
    public decimal MaterialTotal { get; set; }
    public decimal PlantTotal { get; set; }
    public decimal SubcontractTotal { get; set; }
    public decimal OtherTotal { get; set; }
    public decimal CostTotalTotal { get; set; }
    public decimal PercentOfCostTotal { get; set; }
    public decimal SellTotalTotal { get; set; }
    public decimal PercentOfSellTotal { get; set; }
    public decimal ItemCountTotal { get; set; }
    public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }
    public IReadOnlyCollection<string> DisplayedUnitColumns { get; set; }
}
