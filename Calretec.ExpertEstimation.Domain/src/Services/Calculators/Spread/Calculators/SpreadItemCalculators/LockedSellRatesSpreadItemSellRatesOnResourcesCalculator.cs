/*
 * Locked sell rate calculator for the SellRatesOnResources mode. Before the shared nomination,
 * unit and carbon-factor work, it stores on the spread result the item's margin totals from
 * resources that carry sell rates. When the item does not receive margin spread, it also raises a
 * project message about that margin through the injected message creator.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public class LockedSellRatesSpreadItemSellRatesOnResourcesCalculator : LockedSellRateSpreadItemCalculatorBase
    {
        private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;

        public LockedSellRatesSpreadItemSellRatesOnResourcesCalculator(ISpreadUnitsCalculator spreadUnitsCalculator,
                                                                       ISpreadNominationCalculator spreadNominationCalculator,
                                                                       ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator,
                                                                       ISpreadRoundingCalculator spreadRoundingCalculator,
                                                                       ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator,
                                                                       IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies)
            : base(spreadUnitsCalculator, spreadNominationCalculator, spreadRoundingCalculator, spreadCarbonFactorsCalculator, itemFinalizerStrategies)
        {
            _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
        }

        protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext,
                                                         ISpreadCalculatorContext context)
        {
            // Asks the context's resource usage calculator for margin totals per base resource
            // type of the item's resource usage, using the configured sell rate type. The result
            // is assigned for every item, whether or not it receives margin spread.
            itemContext.SpreadResult.AllocatedMarginFromResourcesWithSellRates =
                context.ResourceUsageCalculator
                       .GetBaseResourceTypeMarginTotalsWithSellRates(
                           itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);

            // Only items excluded from margin spread get the message; the calculation itself
            // continues for them as well.
            if (!itemContext.SpreadItem.ReceivesMarginSpread)
            {
                _spreadCalculatorProjectMessageCreator.GenerateMarginFromResourceSellRatesMessage(context, itemContext.SpreadItem, false);
            }

            // The shared nomination, unit and carbon-factor steps run after the margin has been
            // stored and any message raised.
            base.CalculateItemInternal(itemContext, context);
        }
        /// <summary>
        /// Ties this calculator to the SellRatesOnResources mode, the same mode the matching pool
        /// generators declare.
        /// </summary>
        public override CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
