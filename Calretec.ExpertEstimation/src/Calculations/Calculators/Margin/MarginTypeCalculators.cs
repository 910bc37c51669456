/*
 * Works out margin amounts for one project margin according to its calculation type. Margins on
 * total cost multiply figures from the calculator context by the margin percentage. Margins on
 * contract value gross a cost base up, so that the margin is the given fraction of the final
 * value. Percentages are fractions, where one means 100%.
 */
using System;

using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
    /// <summary>
    /// Represents the different off-the-shelf calculators based on the margin calculation type enumeration.
    /// </summary>
    public sealed class MarginTypeCalculators : IMarginTypeCalculators
    {
        public RegularMarginCalculatorResult CalculateMarginOnTotalCost(IRegularMarginCalculatorContext context, IProjectMargin margin)
        {
            // A null margin gives an empty result instead of an exception.
            if (margin == null)
            {
                return new RegularMarginCalculatorResult();
            }
            
            switch (margin.CalculationType)
            {
                case MarginCalculationType.OnTotalCost:
                    return CalculateMarginOnTotalCostsInternal(context, margin);
                case MarginCalculationType.OnTotalCostWithEscalation:
                    return CalculateMarginOnTotalCostIncludingEscalation(context, margin);
                default:
                    // Any other type, OnContractValue included, throws here, because contract
                    // value margins are computed by the contract value methods.
                    throw new NotSupportedException($"Calculation type {margin.CalculationType} not supported for this method. Use CalculateMarginOnContractValue for OnContractValue");
            }
        }
        
        public RegularMarginCalculatorResult CalculateCombinedMarginOnContractValue(decimal totalContractValuePercentage, decimal contractValueMarginValue, IProjectMargin contractValueMargin)
        {
            // Shares the combined contract value margin in proportion to each margin's percentage.
            // With a combined percentage of 0.3 and a combined margin of 300, a margin of 0.1 gets
            // 300 × (0.1 / 0.3) = 100. A combined percentage of zero gives zero and avoids
            // dividing by zero.
            decimal contractValueEachMargin = totalContractValuePercentage == decimal.Zero
                ? decimal.Zero
                : contractValueMarginValue * (contractValueMargin.Percentage / totalContractValuePercentage);
            
            return new RegularMarginCalculatorResult
            {
                ContractValueMargin = contractValueEachMargin
            };
        }
        
        public RegularMarginCalculatorResult CalculateIndividualMarginOnContractValue(decimal basicContractValue, decimal onTotalCostMarginTotal, IProjectMargin margin)
        {
            // A percentage of exactly one would make the gross-up divisor zero, so an empty result
            // is returned instead.
            if (margin.Percentage == decimal.One)
            {
                return new RegularMarginCalculatorResult();
            }
            
            // The cost base is the basic contract value plus the sum of all margins on total cost.
            var fixedTotalCosts = basicContractValue + onTotalCostMarginTotal;
            
            return new RegularMarginCalculatorResult
            {
                ContractValueMargin = CalculateContractValueMargin(margin.Percentage, fixedTotalCosts)
            };
        }

        public decimal CalculateContractValueMargin(decimal percentage, decimal totalContractValue)
        {
            // Grosses the base up so that the margin is the given share of the result. With 900
            // and 0.1, 900 / 0.9 − 900 = 100, and 100 is 10% of the final 1000.
            return (totalContractValue / (decimal.One - percentage)) - totalContractValue;
        }
        
        private static RegularMarginCalculatorResult CalculateMarginOnTotalCostsInternal(IRegularMarginCalculatorContext context, IProjectMargin margin)
        {
            // Total is based on costs after items with override margin, and the escalation margins
            // stay zero for this type.
            return new RegularMarginCalculatorResult()
            {
                Total = context.CostsAfterItemsWithOverrideMargin * margin.Percentage,
                DirectMargin = context.DirectAfterItemsWithOverrideMargin * margin.Percentage,
                OverheadMargin = context.OverheadAfterItemsWithOverrideMargin * margin.Percentage,
                RiskAndOpportunitiesMargin = context.RiskAndOpportunitiesTotal * margin.Percentage,
                PremarginAdjustmentMargin = context.PremarginAdjustmentTotal * margin.Percentage,
                DirectEscalationMargin = decimal.Zero,
                OverheadEscalationMargin = decimal.Zero
            };
        }
        
        private static RegularMarginCalculatorResult CalculateMarginOnTotalCostIncludingEscalation(IRegularMarginCalculatorContext context, IProjectMargin margin)
        {
            return new RegularMarginCalculatorResult()
            {
                Total = (context.CostsAfterItemsWithOverrideMargin + context.TotalEscalation) * margin.Percentage,
                DirectMargin = context.DirectAfterItemsWithOverrideMargin * margin.Percentage,
                OverheadMargin = context.OverheadAfterItemsWithOverrideMargin * margin.Percentage,
                RiskAndOpportunitiesMargin = context.RiskAndOpportunitiesTotal * margin.Percentage,
                PremarginAdjustmentMargin = context.PremarginAdjustmentTotal * margin.Percentage,
                DirectEscalationMargin = context.DirectEscalation * margin.Percentage,
                OverheadEscalationMargin = context.OverheadEscalation * margin.Percentage
            };
        }
    }
}
