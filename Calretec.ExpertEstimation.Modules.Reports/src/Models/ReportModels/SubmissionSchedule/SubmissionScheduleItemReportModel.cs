/*
 * Holds one line of a submission schedule: item number, description, unit, quantity, type and
 * mode, sell rate and total, per-resource sell totals, and user-defined, unit and carbon values in
 * dictionaries. Flags mark rate-only, text-only and summation lines and whether ZeroSellText is
 * shown. It implements IFormatReportItems for formatting and ISupportPageBreaks, and its three
 * lookup methods each turn one dictionary entry into text for a column.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;
public class SubmissionScheduleItemReportModel : IFormatReportItems, ISupportPageBreaks
{
    public string ItemNumber { get; set; }
    public string Description { get; set; }
    public string Unit { get; set; }
    public decimal? Quantity { get; set; }
    public string ItemType { get; set; }
    public string Mode { get; set; }
    public decimal? SellRate { get; set; }
    public decimal? SellTotal { get; set; }
    public bool IsRateOnly { get; set; }
    public bool IsTextOnly { get; set; }
    public bool IsSummation { get; set; }
    public bool ShowZeroSellText { get; set; }
    public string ZeroSellText { get; set; }
    public IEnumerable<decimal?> ResourceTypeSellTotals { get; set; }
    public decimal? LabourTotal { get; set; }
    public decimal? MaterialTotal { get; set; }
    public decimal? PlantTotal { get; set; }
    public decimal? SubcontractTotal { get; set; }
    public decimal? OtherTotal { get; set; }
    public decimal? CvPercentage { get; set; }
    public bool IsExcluded { get; set; }
    public bool IsBold { get; set; }
    public bool IsItalics { get; set; }
    public bool IsUnderlined { get; set; }
    public Color? Highlight { get; set; }
    public bool HasPreceedingPageBreak { get; set; }
    public IReadOnlyDictionary<string, string> UserDefinedColumnValues { get; set; }
    public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }
    public IReadOnlyDictionary<Guid, decimal> CarbonTotals { get; set; }

    /// <summary>
    /// The null-conditional call makes a missing dictionary and a missing column name both yield an
    /// empty string; a stored value comes back as its own text.
    /// </summary>
    public string GetUserColumnValue(string userColumnName)
    {
        return UserDefinedColumnValues?.TryGetValue(userColumnName, out var result) == true
            ? result.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : string.Empty;
    }

    public string GetUnitTotalValue(string unit)
    {
        // UnitTotals must be set before this is called, because TryGetValue is invoked on it
        // directly; an absent unit gives an empty string, and a stored 12.5m gives "12.5".
        return UnitTotals.TryGetValue(unit, out decimal result)
            ? result.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : string.Empty;
    }

    /// <summary>
    /// Same precondition and result rules as GetUnitTotalValue, keyed by carbon factor id over
    /// CarbonTotals.
    /// </summary>
    public string GetCarbonFactorTotalValue(Guid factorId)
    {
        return CarbonTotals.TryGetValue(factorId, out var result)
            ? result.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : string.Empty;
    }
}
