/*
 * Works out a nominated item's spread result when sell rates are taken from resources. It stores
 * the item's margin from resources with sell rates and raises a project message for items that
 * take no margin spread. It then runs the same nomination allocation and pool unit and carbon
 * factor steps as the ignore-sell-rates variant. The margin is set before allocation, and the
 * allocated overhead and hidden amounts must exist before the unit and carbon factor calls read
 * them.
 */
using System.Collections.Generic;
using Autofac.Features.AttributeFilters;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
  public class NominatedSpreadItemSellRatesOnResourcesCalculator : SpreadItemCalculatorBase
  {
    private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;
    private readonly ISpreadNominationCalculator _spreadNominationCalculator;
    private readonly ISpreadUnitsCalculator _spreadUnitsCalculator;
    private readonly ISpreadCarbonFactorsCalculator _spreadCarbonFactorsCalculator;

    public NominatedSpreadItemSellRatesOnResourcesCalculator(
      ISpreadUnitsCalculator spreadUnitsCalculator,
      ISpreadNominationCalculator spreadNominationCalculator,
      ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator,
      ISpreadRoundingCalculator spreadRoundingCalculator,
      ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
      IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies) : base(spreadRoundingCalculator, itemFinalizerStrategies)
    {
      _spreadUnitsCalculator = spreadUnitsCalculator;
      _spreadNominationCalculator = spreadNominationCalculator;
      _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
      _spreadCarbonFactorsCalculator = spreadCarbonFactorsCalculator;
    }

    /// <summary>
    /// This mode, together with the NominatedItems step, separates this calculator from its
    /// ignore-sell-rates counterpart.
    /// </summary>
    public override CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;

    public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.NominatedItems;

    protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext,
      ISpreadCalculatorContext context)
    {
      // Margin is worked out from the item's own resource usage and the configured sell rate type,
      // and it is stored before any nomination allocation so it is set even when allocation does
      // nothing.
      itemContext.SpreadResult.AllocatedMarginFromResourcesWithSellRates =
        context.ResourceUsageCalculator.GetBaseResourceTypeMarginTotalsWithSellRates(
          itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);

      // For an item that does not take part in the margin spread, a message is still generated;
      // the margin above is stored either way.
      if (!itemContext.SpreadItem.ReceivesMarginSpread)
      {
        _spreadCalculatorProjectMessageCreator.GenerateMarginFromResourceSellRatesMessage(context,
          itemContext.SpreadItem, false);
      }

      // Runs after the margin step and before the pool unit and carbon factor calls, which read
      // the allocated overhead and hidden-item amounts it fills.
      AllocateValueFromNomination(itemContext, context);

      // Overhead units are derived from the allocated overhead, and hidden units are derived from
      // the allocated hidden items in the call after it.
      _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
        i => i.AllocatedOverhead, i => i.OverheadUnits, context.Pools.Overhead,
        context.SpreadCalculatorSettings.SpreadCalculationType);

      _spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult,
        i => i.AllocatedHiddenItems, i => i.HiddenUnits, context.Pools.HiddenItem,
        context.SpreadCalculatorSettings.SpreadCalculationType);

      // Carbon factors for both pools use the same allocated amounts as the unit calls above.
      _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(itemContext.SpreadResult,
        i => i.AllocatedOverhead, i => i.OverheadCarbonFactors, context.Pools.Overhead,
        context.SpreadCalculatorSettings.SpreadCalculationType);

      _spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(itemContext.SpreadResult,
        i => i.AllocatedHiddenItems, i => i.HiddenCarbonFactors, context.Pools.HiddenItem,
        context.SpreadCalculatorSettings.SpreadCalculationType);
    }

    /// <summary>
    /// Sets HasNomination unconditionally, then allocates by resource types or by item value; any
    /// other calculation type leaves the result flagged as nominated but with nothing allocated.
    /// </summary>
    private void AllocateValueFromNomination(ISpreadItemCalculatorContext itemContext,
      ISpreadCalculatorContext context)
    {
      itemContext.SpreadResult.HasNomination = true;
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
