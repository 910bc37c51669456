/*
 * Chooses whether spread results show sell totals excluding or including tax.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Enums;

public enum SpreadResultsDisplayedSellTotal
{
    [Description("Sell Totals Excluding Tax")]
    SellTotalExcludingTax,
    [Description("Sell Totals Including Tax")]
    SellTotalIncludingTax
}
