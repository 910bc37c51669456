/*
 * Root model of the spread results report. It holds the item rows; the overall estimated,
 * escalation and sell totals; the effective markup; and the per-stage spread amounts, from hidden
 * items through to post-margin adjustment. It also carries per-unit and per-carbon-factor totals
 * along with the columns to display.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadResults
{
    public class SpreadResultsReportModel : ExpertEstimationReportModel
    {
        public IReadOnlyCollection<SpreadResultsItemReportModel> Items { get; set; }
        public decimal? EstimatedTotal { get; set; }
        /// <summary>
        /// Unlike the other totals, EscalationTotal is not nullable and defaults to zero.
        /// </summary>
        public decimal EscalationTotal { get; set; }
        public decimal? SellTotal { get; set; }
        public decimal? EffectiveMarkup { get; set; }
        public decimal? HiddenItemSpread { get; set; }
        public decimal? OverheadSpread { get; set; }
        public decimal? RiskAndOpportunitySpread { get; set; }
        public decimal? PreMarginAdjustmentSpread { get; set; }
        public decimal? MarginSpread { get; set; }
        public decimal? PostMarginAdjustmentSpread { get; set; }
        /// <summary>
        /// Totals are keyed by unit text and by carbon factor Guid, while the displayed columns are
        /// separate collections, so a total can exist without being shown.
        /// </summary>
        public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }
        public IReadOnlyDictionary<Guid, decimal> CarbonFactorTotals { get; set; }
        public IReadOnlyCollection<string> DisplayedUnitColumns { get; set; }
        public IReadOnlyCollection<IHaveIdAndName> DisplayedCarbonFactorColumns { get; set; }
        public bool IsEscalationIncludedInSell { get; set; }
        public bool IsSpreadOutOfDate { get; set; }
        public bool ShowPercentageCvColumn { get; set; }
    }
}
