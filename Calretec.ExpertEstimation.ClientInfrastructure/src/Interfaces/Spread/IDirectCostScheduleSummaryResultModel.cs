using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread
{
    /// <summary>
    /// Provides a contract that defines the API and exposed properties of a direct cost schedule summary that resulted from calling a wraparound action
    /// </summary>
    public interface IDirectCostScheduleSummaryResultModel
    {
        /// <summary>
        /// False until a spread calculation has run; the spread figures are then unset.
        /// </summary>
        bool HasSpreadCalculationBeenPerformed { get; set; }

        /// <summary>
        /// Counts of items still to be completed; non-zero counts mean the totals may be partial.
        /// </summary>
        int UnfinishedDirectCostScheduleItemCount { get; set; }

        int UnfinishedOverheadCostScheduleItemCount { get; set; }

        int UnfinishedGroupResourceCount { get; set; }
        
        /// <summary>
        /// Null when no calculation has been done.
        /// </summary>
        DateTimeOffset? DateLastCalculated { get; set; }
        
        decimal EstimatedTotal { get; set; }

        decimal EstimatedTotalInclEscalation { get; set; }

        decimal EstimatedTotalExcludingHidden { get; set; }

        /// <summary>
        /// Sell total before tax; SellTotalIncludingTax adds TaxAmount to it.
        /// </summary>
        decimal? SellTotal { get; set; }

        /// <summary>
        /// Each spread amount is null when that stage was not calculated.
        /// </summary>
        decimal? HiddenItemSpread { get; set; }
        
        decimal? OverheadSpread { get; set; }
        
        decimal? RiskAndOpportunitySpread { get; set; }

        decimal? PreMarginAdjustmentSpread { get; set; }

        decimal? MarginSpread { get; set; }

        decimal? PostMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// Markup achieved overall, derived from the sell and estimated totals.
        /// </summary>
        decimal? EffectiveMarkup { get; set; }

        decimal? SellTotalIncludingTax { get; set; }

        decimal? TaxAmount { get; set; }
    }
}
