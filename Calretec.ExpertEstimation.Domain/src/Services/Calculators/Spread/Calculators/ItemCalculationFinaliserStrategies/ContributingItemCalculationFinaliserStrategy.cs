/*
 * Finalises a direct-cost contributing item that is not provisional. It copies the rounded sell
 * rate and total into a new output result and adds a project message when that sell rate is below
 * the estimated rate. It then runs, on the same item context, the rounding variance adjuster, each
 * pool value assignment strategy, the unit and carbon factor quantity combiners and each pool
 * value removal strategy, in that order. Effective markup is set last, from the rounded sell
 * total. The base class then stores the output result against the item id.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolSpreadValueAssignmentStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.UnitQuantitiesCombiner;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;

public class ContributingItemCalculationFinaliserStrategy : ItemCalculationFinaliserStrategyBase
{
    private readonly ISpreadPoolVarianceAdjuster _spreadPoolVarianceAdjuster;
    private readonly IEnumerable<IPoolSpreadValueAssignmentStrategy> _poolSpreadValueAssignmentStrategies;
    private readonly IEnumerable<IPoolValueRemovalStrategy> _poolValueRemovalStrategies;
    private readonly IUnitQuantitiesCombiner _unitQuantitiesCombiner;
    private readonly ICarbonFactorQuantitiesCombiner _carbonFactorQuantitiesCombiner;

    public ContributingItemCalculationFinaliserStrategy(ISpreadPoolVarianceAdjuster spreadPoolVarianceAdjuster,
        IEnumerable<IPoolSpreadValueAssignmentStrategy> poolSpreadValueAssignmentStrategies,
        IEnumerable<IPoolValueRemovalStrategy> poolValueRemovalStrategies,
        IUnitQuantitiesCombiner unitQuantitiesCombiner,
        ICarbonFactorQuantitiesCombiner carbonFactorQuantitiesCombiner)
    {
        _spreadPoolVarianceAdjuster = spreadPoolVarianceAdjuster;
        _poolSpreadValueAssignmentStrategies = poolSpreadValueAssignmentStrategies;
        _poolValueRemovalStrategies = poolValueRemovalStrategies;
        _unitQuantitiesCombiner = unitQuantitiesCombiner;
        _carbonFactorQuantitiesCombiner = carbonFactorQuantitiesCombiner;
    }

    /// <summary>
    /// Provisional items are left to the provisional sum strategy, and contexts that are not
    /// direct-cost, such as spread group contexts, are left to other strategies.
    /// </summary>
    public override bool UseThisStrategy(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        => itemContext.SpreadItem.ItemType == CostScheduleItemType.Contributing &&
           itemContext.SpreadItem.Mode != CostScheduleItemMode.Provisional &&
           itemContext is IDirectCostSpreadItemCalculatorContext;

    protected override void ExecuteInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
    {
        itemContext.CalculationOutputResult = new DirectCostScheduleItemSpreadResult
        {
            SellRate = itemContext.SpreadResult.RoundedSellRate,
            SellTotal = itemContext.SpreadResult.RoundedSellTotal
        };

        // The pattern match exposes the line number for the message. If SellRate is null, the
        // lifted comparison is false and no message is added.
        if (itemContext is IDirectCostSpreadItemCalculatorContext itemCtx &&
            itemContext.CalculationOutputResult.SellRate < itemContext.SpreadItem.EstimatedRate)
        {
            context.AddProjectMessage(new SpreadCalcSellRateSmallerThanEstimatedRateProjectMessage(
                itemCtx.DirectCostSpreadItem.LineNumber,
                itemContext.SpreadItem.Id));
        }

        _spreadPoolVarianceAdjuster.ApplyRoundingVariances(itemContext);
        // The injected strategy sequences run in their enumeration order, one after another, each
        // on the same itemContext.
        _poolSpreadValueAssignmentStrategies.ForEach(s => s.Execute(itemContext));
        _unitQuantitiesCombiner.CombineItemUnitQuantitiesFromSpread(itemContext);
        _carbonFactorQuantitiesCombiner.CombineItemCarbonFactorQuantitiesFromSpread(itemContext);
        _poolValueRemovalStrategies.ForEach(s => s.Execute(itemContext, context));
        // The guard avoids dividing by zero, so an item with a zero estimated total keeps
        // EffectiveMarkup unset. For example, a rounded sell total of 1150 against an estimated
        // total of 1000 gives (1150 - 1000) / 1000 = 0.15 before Round.
        if (itemContext.SpreadItem.EstimatedTotal != decimal.Zero)
        {
            itemContext.CalculationOutputResult.EffectiveMarkup = (itemContext.SpreadResult.RoundedSellTotal - itemContext.SpreadItem.EstimatedTotal) / itemContext.SpreadItem.EstimatedTotal;
            itemContext.CalculationOutputResult.EffectiveMarkup = itemContext.CalculationOutputResult.EffectiveMarkup.Value.Round();
        }
    }
}
