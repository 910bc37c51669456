/*
 * Covers provisional sum items in both accepted sell rate modes. It adds no calculation of its
 * own, so these items get only what the base class does around CalculateItemInternal.
 */
using System.Collections.Generic;
using Autofac.Features.AttributeFilters;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
  public class ProvisionalSumItemsSpreadItemCalculator : SpreadItemCalculatorBase
  {
    public ProvisionalSumItemsSpreadItemCalculator(
      ISpreadRoundingCalculator spreadRoundingCalculator,
      IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies) : base(spreadRoundingCalculator, itemFinalizerStrategies)
    {
    }

    /// <summary>
    /// Left empty, so provisional sum items receive no nomination, units, carbon factor or pool
    /// distribution work here.
    /// </summary>
    protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext,
      ISpreadCalculatorContext context)
    {
      
    }

    /// <summary>
    /// Selected for the ProvisionalSumItems step in either sell rate mode the spread accepts.
    /// </summary>
    public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.ProvisionalSumItems;
    /// <summary>
    /// Both modes are joined into one value with bitwise OR.
    /// </summary>
    public override CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates | CalculateResourceSellRateMode.SellRatesOnResources;
  }
}
