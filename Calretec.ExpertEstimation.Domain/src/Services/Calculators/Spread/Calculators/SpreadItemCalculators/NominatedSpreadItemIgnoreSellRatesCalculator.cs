/*
 * Works out a nominated item's spread result when resource sell rates are ignored. It first flags
 * the result as nominated and splits the nomination according to the spread calculation type. It
 * then derives overhead and hidden-item units and carbon factors from the amounts held on the same
 * SpreadResult. The allocation has to come first, because the later calls are given the allocated
 * overhead and hidden-item fields. The two overrides declare the sell rate mode and calculation
 * step this calculator serves.
 */
using System.Collections.Generic;
using Autofac.Features.AttributeFilters;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
  public class NominatedSpreadItemIgnoreSellRatesCalculator : SpreadItemCalculatorBase
  {
    private readonly ISpreadNominationCalculator _spreadNominationCalculator;
    private readonly ISpreadUnitsCalculator _spreadUnitsCalculator;
    private readonly ISpreadCarbonFactorsCalculator _spreadCarbonFactorsCalculator;

    public NominatedSpreadItemIgnoreSellRatesCalculator(
      ISpreadUnitsCalculator spreadUnitsCalculator,
      ISpreadNominationCalculator spreadNominationCalculator,
      ISpreadRoundingCalculator spreadRoundingCalculator,
      ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
      IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies) : base(spreadRoundingCalculator, itemFinalizerStrategies)
    {
      _spreadUnitsCalculator = spreadUnitsCalculator;
      _spreadNominationCalculator = spreadNominationCalculator;
      _spreadCarbonFactorsCalculator = spreadCarbonFactorsCalculator;
    }

    /// <summary>
    /// Differs from the sell-rates-on-resources variant only in mode, and it skips the
    /// margin-from-sell-rates step that variant runs before allocation.
    /// </summary>
    public override CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    
    public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.NominatedItems;

    protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext,
      ISpreadCalculatorContext context)
    {
      // Must run before the units and carbon factor calls, since they are handed AllocatedOverhead
      // and AllocatedHiddenItems, which this allocation fills for the two calculation types it
      // handles; for other types those fields keep whatever they held before.
      AllocateValueFromNomination(itemContext, context);

      // The first selector names the allocated overhead amount and the second the field for its
      // units, and the overhead pool and calculation type are passed in.
      _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
        i => i.AllocatedOverhead, i => i.OverheadUnits, context.Pools.Overhead,
        context.SpreadCalculatorSettings.SpreadCalculationType);

      // Same pairing for the hidden-item pool, using the hidden amount and hidden units.
      _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
        i => i.AllocatedHiddenItems, i => i.HiddenUnits, context.Pools.HiddenItem,
        context.SpreadCalculatorSettings.SpreadCalculationType);

      // Carbon factors follow the same pattern as units, reading the same allocated overhead so
      // both stay consistent with one allocation.
      _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(itemContext.SpreadResult,
        i => i.AllocatedOverhead, i => i.OverheadCarbonFactors, context.Pools.Overhead,
        context.SpreadCalculatorSettings.SpreadCalculationType);

      // Hidden-item carbon factors come last; the four pool calls only read the allocated fields
      // and do not depend on each other's order.
      _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(itemContext.SpreadResult,
        i => i.AllocatedHiddenItems, i => i.HiddenCarbonFactors, context.Pools.HiddenItem,
        context.SpreadCalculatorSettings.SpreadCalculationType);
    }

    /// <summary>
    /// Marks the result as nominated before allocating. For a calculation type other than
    /// ResourceTypeContent or ItemValue, no value is allocated, but HasNomination is still set.
    /// </summary>
    private void AllocateValueFromNomination(ISpreadItemCalculatorContext itemContext,
      ISpreadCalculatorContext context)
    {
      itemContext.SpreadResult.HasNomination = true;
      // Resource type content splits the nomination by resource type, while item value splits it by
      // the item's own value.
      if (context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent)
      {
        _spreadNominationCalculator.AllocateNominationBasedOnResourceTypes(context, itemContext);
      }
      else if(context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue)
      {
        _spreadNominationCalculator.AllocateNominationBasedOnItemValue(context, itemContext);
      }
    }
  }
}
