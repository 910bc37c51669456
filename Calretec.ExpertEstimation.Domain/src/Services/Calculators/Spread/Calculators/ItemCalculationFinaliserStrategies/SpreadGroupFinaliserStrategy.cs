/*
 * Finalises a spread group by giving every member the group's per-unit markup, which is the
 * group's calculated sell rate minus its estimated rate, on top of the member's own estimated
 * rate. Each member's sell total and total markup follow from that. When the project has pool
 * value to allocate, that markup is split across the pools the group receives, in proportion to
 * the group's allocated pool totals. It is also split across resource types in proportion to the
 * member's base resource totals. Each member is then rounded through the spread rounding
 * calculator.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;

public class SpreadGroupFinaliserStrategy : ItemCalculationFinaliserStrategyBase
{
    private readonly ISpreadRoundingCalculator _spreadRoundingCalculator;

    public SpreadGroupFinaliserStrategy(ISpreadRoundingCalculator spreadRoundingCalculator)
    {
        _spreadRoundingCalculator = spreadRoundingCalculator;
    }

    public override bool UseThisStrategy(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        => itemContext is ISpreadGroupSpreadItemCalculatorContext;

    protected override void ExecuteInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
    {
        // UseThisStrategy already limits calls to group contexts; the cast is needed to reach the
        // group's members.
        if (itemContext is not ISpreadGroupSpreadItemCalculatorContext spreadGroupContext)
        {
            throw new ExpertEstimationException("Wrong context in the Spread Group Finaliser");
        }

        var markupToApply = spreadGroupContext.SpreadResult.CalculatedSellRate - spreadGroupContext.SpreadItem.EstimatedRate;

        foreach (var item in spreadGroupContext.SpreadGroupSpreadItem.GroupCostSchedule.OrderByDescending(i => Math.Abs(i.DirectCostSpreadItem.Quantity)).ThenBy(i => i.DirectCostSpreadItem.LineNumber))
        {
            item.SpreadResult.HasNomination = item.DirectCostSpreadItem.NominationType != NominationType.None;
            // For example, a group estimated rate of 100 and a calculated sell rate of 110 give a
            // markup of 10. A member with estimated rate 40 then gets a sell rate of 50. With
            // quantity 3 its sell total is 150, and against an estimated total of 120 its
            // itemMarkup is 30.
            item.SpreadResult.CalculatedSellRate = item.DirectCostSpreadItem.EstimatedRate + markupToApply;
            item.SpreadResult.CalculatedSellTotal = item.SpreadResult.CalculatedSellRate * item.SpreadResult.Quantity;

            var itemMarkup = item.SpreadResult.CalculatedSellTotal - item.DirectCostSpreadItem.EstimatedTotal;

            // With nothing to allocate, the member's allocated pool values are not assigned here
            // and rounding runs on whatever they already hold.
            if (context.Pools.TotalValueToAllocate != decimal.Zero)
            {
                var resourceTypeQuotas = item.SpreadItem.BaseResourceTypeTotals.CalculateResourceTypeProportionsOfTotal(item.SpreadItem.EstimatedTotal, true);
                item.SpreadResult.AllocatedOverhead = CalculateSpreadAmountFromGroup(spreadGroupContext.SpreadGroupSpreadItem.ReceivesOverheadSpread, itemMarkup, spreadGroupContext, p => p.SpreadResult.AllocatedOverheadTotal, resourceTypeQuotas);
                item.SpreadResult.AllocatedMargin = CalculateSpreadAmountFromGroup(spreadGroupContext.SpreadGroupSpreadItem.ReceivesMarginSpread, itemMarkup, spreadGroupContext, p => p.SpreadResult.AllocatedMarginTotal, resourceTypeQuotas);
                item.SpreadResult.AllocatedPremarginAdjustment = CalculateSpreadAmountFromGroup(spreadGroupContext.SpreadGroupSpreadItem.ReceivesPreAdjustmentSpread, itemMarkup, spreadGroupContext, p => p.SpreadResult.AllocatedPremarginAdjustmentTotal, resourceTypeQuotas);
                item.SpreadResult.AllocatedPostmarginAdjustments = CalculateSpreadAmountFromGroup(spreadGroupContext.SpreadGroupSpreadItem.ReceivesPostAdjustmentSpread, itemMarkup, spreadGroupContext, p => p.SpreadResult.AllocatedPostmarginAdjustmentsTotal, resourceTypeQuotas);
                item.SpreadResult.AllocatedRiskAndOpportunity = CalculateSpreadAmountFromGroup(spreadGroupContext.SpreadGroupSpreadItem.ReceivesRiskAndOpportunitiesSpread, itemMarkup, spreadGroupContext, p => p.SpreadResult.AllocatedRiskAndOpportunityTotal, resourceTypeQuotas);
                item.SpreadResult.AllocatedHiddenItems = CalculateSpreadAmountFromGroup(spreadGroupContext.SpreadGroupSpreadItem.ReceivesHiddenItemSpread, itemMarkup, spreadGroupContext, p => p.SpreadResult.AllocatedHiddenItemsTotal, resourceTypeQuotas);
            }

            _spreadRoundingCalculator.CalculateRoundedItemSpreadResults(item, context);
        }
    }

    /// <summary>
    /// Returns one pool's share of the member's markup, split by resource type. If the group does
    /// not receive the pool, every resource type in the quotas gets zero.
    /// </summary>
    private IDictionary<ResourceType, decimal?> CalculateSpreadAmountFromGroup(
        bool receivesPool,
        decimal itemTotalMarkup,
        ISpreadGroupSpreadItemCalculatorContext itemContext,
        Func<ISpreadItemCalculatorContext, decimal> allocatedPoolValue,
        IDictionary<ResourceType, decimal?> resourceQuotas)
    {
        if (!receivesPool)
        {
            return resourceQuotas.ToDictionary(k => k.Key, v => (decimal?)decimal.Zero);
        }

        // The factor is the member markup times the group's share of its allocated total that came
        // from this pool. For example, a markup of 30 with 200 of an 800 allocated total gives a
        // factor of 7.5, which the quotas then divide by resource type.
        var factor = itemTotalMarkup * (allocatedPoolValue(itemContext) / itemContext.SpreadResult.AllocatedTotal);
        return resourceQuotas.ApplyFactorToResourceTypeValues(factor);
    }
}
