/*
 * Handles rate-only and normal items when sell rates are ignored by handing the work to pool
 * distribution strategies. For each pool type it picks the one strategy that applies to this item
 * and throws, naming every affected pool, if any pool type has no match. It then runs each chosen
 * strategy, and the inherited finalisation deals with spread group members afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
  public class RateOnlyNormalSpreadItemIgnoreSellRatesCalculator : RateOnlyNormalSpreadItemCalculatorBase
  {
    private readonly IEnumerable<IPoolDistributionStrategy> _poolDistributionStrategies;

    public RateOnlyNormalSpreadItemIgnoreSellRatesCalculator(
      ISpreadRoundingCalculator spreadRoundingCalculator,
      IEnumerable<IPoolDistributionStrategy> poolDistributionStrategies,
      IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies) : base(spreadRoundingCalculator, itemFinalizerStrategies)
    {
      _poolDistributionStrategies = poolDistributionStrategies;
    }
    
    protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext,
      ISpreadCalculatorContext context)
    {
      // Builds one entry per pool type that has any registered strategy; a pool type with no
      // registered strategy gets no entry, so it is not reported as missing. Two matching
      // strategies in one group make SingleOrDefault throw.
      var pools = _poolDistributionStrategies.GroupBy(i => i.PoolType).ToDictionary(i => i.Key,
        i => i.SingleOrDefault(s => s.UseThisStrategy(context, itemContext)));

      // Collecting every unmatched pool before throwing lets the message list them all, for
      // example "Overhead, HiddenItem", rather than stopping at the first.
      var missingStrategies = pools.Where(s => s.Value == null).ToArray();
      
      if (missingStrategies.Any())
      {
        throw new ExpertEstimationException($"Pool distribution strategies missing for the following pools; {string.Join(", ", missingStrategies.Select(s => s.Key.ToString()))}");
      }
      
      // Runs one strategy per pool type, and nothing here sets the order in which the pools run.
      foreach (var poolDistributionStrategy in pools.Values)
      {
        poolDistributionStrategy.Execute(context, itemContext);
      }
    }

    /// <summary>
    /// One calculator serves both steps, joined with bitwise OR.
    /// </summary>
    public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.RateOnlyItems | SpreadItemCalculationStep.NormalItems;
    public override CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
  }
}
