/*
 * Holds the project totals that the regular margins are calculated from; every value is set once
 * in the constructor and cannot change afterwards. Three derived totals subtract the cost of
 * schedule items with an override margin from the overall, direct and overhead totals, so the
 * regular margins apply only to the remaining cost. For example, an estimated cost of 1000 with
 * 200 on override items leaves 800 for the regular margins.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
    /// <summary>
    /// The project totals the regular margins are calculated from. Costs of schedule items that
    /// override the margin are taken out of the totals the margins apply to.
    /// </summary>
    public sealed class RegularMarginCalculatorContext : IRegularMarginCalculatorContext
    {
        /// <summary>
        /// Every argument is stored as given, with no checks. The margin settings collection is
        /// kept by reference, not copied.
        /// </summary>
        public RegularMarginCalculatorContext(
            decimal estimatedCostTotalWithoutSell,
            decimal directTotalFromResourcesWithoutSellRates,
            decimal overheadTotalFromResourcesWithoutSellRates,
            decimal riskAndOpportunitiesTotal,
            decimal premarginAdjustmentTotal,
            decimal itemTotalCostWithOverrideMargin,
            decimal summarisedDirectTotalWithOverrideMargin,
            decimal summarisedOverheadTotalWithOverrideMargin,
            decimal totalEscalation,
            decimal directEscalation,
            decimal overheadEscalation,
            decimal basicContractValue,
            IReadOnlyCollection<IProjectMargin> marginSettings)
        {
            EstimatedCostTotalWithoutSell = estimatedCostTotalWithoutSell;
            DirectTotalFromResourcesWithoutSellRates = directTotalFromResourcesWithoutSellRates;
            OverheadTotalFromResourcesWithoutSellRates = overheadTotalFromResourcesWithoutSellRates;
            RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            PremarginAdjustmentTotal = premarginAdjustmentTotal;
            ItemTotalCostWithOverrideMargin = itemTotalCostWithOverrideMargin;
            SummarisedDirectTotalWithOverrideMargin = summarisedDirectTotalWithOverrideMargin;
            SummarisedOverheadTotalWithOverrideMargin = summarisedOverheadTotalWithOverrideMargin;
            TotalEscalation = totalEscalation;
            DirectEscalation = directEscalation;
            OverheadEscalation = overheadEscalation;
            BasicContractValue = basicContractValue;
            MarginSettings = marginSettings;
        }

        public decimal EstimatedCostTotalWithoutSell { get; }

        public decimal DirectTotalFromResourcesWithoutSellRates { get; }

        public decimal OverheadTotalFromResourcesWithoutSellRates { get; }

        public decimal RiskAndOpportunitiesTotal { get; }

        public decimal PremarginAdjustmentTotal { get; }

        public decimal ItemTotalCostWithOverrideMargin { get; }

        public decimal SummarisedDirectTotalWithOverrideMargin { get; }

        public decimal SummarisedOverheadTotalWithOverrideMargin { get; }

        public decimal TotalEscalation { get; }

        public decimal DirectEscalation { get; }

        public decimal OverheadEscalation { get; }

        public decimal BasicContractValue { get; }

        /// <summary>
        /// Computed on each read rather than stored, e.g. 1000 - 200 = 800. There is no floor at
        /// zero, so override items costing more than the total give a negative result.
        /// </summary>
        public decimal CostsAfterItemsWithOverrideMargin => EstimatedCostTotalWithoutSell - ItemTotalCostWithOverrideMargin;

        /// <summary>
        /// The direct total minus the direct part of the override items, e.g. 600 - 150 = 450,
        /// computed the same way as the total above.
        /// </summary>
        public decimal DirectAfterItemsWithOverrideMargin => DirectTotalFromResourcesWithoutSellRates - SummarisedDirectTotalWithOverrideMargin;

        /// <summary>
        /// The overhead total minus the overhead part of the override items, e.g. 400 - 50 = 350;
        /// it is also unbounded below zero.
        /// </summary>
        public decimal OverheadAfterItemsWithOverrideMargin => OverheadTotalFromResourcesWithoutSellRates - SummarisedOverheadTotalWithOverrideMargin;

        public IReadOnlyCollection<IProjectMargin> MarginSettings { get; }
    }
}
