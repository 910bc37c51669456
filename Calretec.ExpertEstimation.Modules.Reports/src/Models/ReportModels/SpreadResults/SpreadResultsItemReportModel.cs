/*
 * Describes one line of a spread-results report: item identity, quantity and unit, estimated and
 * sell rates and totals, the effective markup and the amount spread from each adjustment stage,
 * plus per-unit and per-carbon-factor totals kept in dictionaries. The two lookup methods turn one
 * dictionary entry into invariant-culture text for a column, and the formatting flags and
 * Highlight are exposed through IFormatReportItems.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadResults;

public class SpreadResultsItemReportModel : IFormatReportItems
{
    public bool ContributesToTotal { get; set; }
    public int LineNumber { get; set; }
    public string ItemNumber { get; set; }
    public string Description { get; set; }
    public decimal? Quantity { get; set; }
    public string Unit { get; set; }
    public decimal? EstimatedRate { get; set; }
    public decimal? EstimatedTotal { get; set; }
    public decimal? EscalationTotal { get; set; }
    public decimal? SellRate { get; set; }
    public decimal? SellTotal { get; set; }
    public decimal? EffectiveMarkup { get; set; }
    public decimal? HiddenItemSpread { get; set; }
    public decimal? OverheadSpread { get; set; }
    public decimal? RiskAndOpportunitySpread { get; set; }
    public decimal? PreMarginAdjustmentSpread { get; set; }
    public decimal? MarginSpread { get; set; }
    public decimal? PostMarginAdjustmentSpread { get; set; }

    public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }
    public IReadOnlyDictionary<Guid, decimal> CarbonFactorTotals { get; set; }

    /// <summary>
    /// Returns an empty string both when UnitTotals is unset and when the unit has no entry, so the
    /// cell stays blank instead of showing 0; a stored 1234.50m comes back as "1234.50", with a dot
    /// and no grouping whatever the user's culture.
    /// </summary>
    public string GetUnitTotal(string unit)
    {
        if (UnitTotals == null) return string.Empty;

        return UnitTotals.TryGetValue(unit, out var total) == true
            ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : string.Empty;
    }

    /// <summary>
    /// Follows the same rules as GetUnitTotal, keyed by carbon factor id: a null dictionary or an
    /// unknown id gives an empty string.
    /// </summary>
    public string GetFactorTotal(Guid factorId)
    {
        if (CarbonFactorTotals == null) return string.Empty;

        return CarbonFactorTotals.TryGetValue(factorId, out var total) == true
            ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
            : string.Empty;
    }

    public decimal? CvPercentage { get; set; }
    public bool IsExcluded { get; set; }
    public bool IsBold { get; set; }
    public bool IsItalics { get; set; }
    public bool IsUnderlined { get; set; }
    public Color? Highlight { get; set; }
}
