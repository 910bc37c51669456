/*
 * Read-only cost totals and margin settings for a regular margin calculation. Every member is a
 * getter, so no calculator can write a result back through this contract.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
    public interface IRegularMarginCalculatorContext
    {
        decimal EstimatedCostTotalWithoutSell { get; }

        /// <summary>
        /// Several totals come in direct and overhead pairs, some next to a combined figure such as
        /// TotalEscalation, so a calculator can read either part or the whole.
        /// </summary>
        decimal DirectTotalFromResourcesWithoutSellRates { get; }
        decimal OverheadTotalFromResourcesWithoutSellRates { get; }
        decimal RiskAndOpportunitiesTotal { get; }
        decimal PremarginAdjustmentTotal { get; }
        decimal ItemTotalCostWithOverrideMargin { get; }
        decimal SummarisedDirectTotalWithOverrideMargin { get; }
        decimal SummarisedOverheadTotalWithOverrideMargin { get; }
        decimal TotalEscalation { get; }
        decimal DirectEscalation { get; }
        decimal OverheadEscalation { get; }
        decimal BasicContractValue { get; }
        decimal CostsAfterItemsWithOverrideMargin {get;}
        decimal DirectAfterItemsWithOverrideMargin {get;}
        decimal OverheadAfterItemsWithOverrideMargin {get;}
        IReadOnlyCollection<IProjectMargin> MarginSettings { get; }
    }
}
