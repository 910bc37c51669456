/*
 * Limits an item's margin from resources with sell rates to the nomination's remaining markup, and
 * uses up that markup. Unlike the extra-margin and override processors, it runs whether or not
 * there is an override margin. The excess is split by resource type and added to the shared margin
 * pool.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor
{
    public class MarginFromResourceSellRatesMarginNominationProcessor : NominationMarginProcessorBase
    {
        public override void Process(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context)
        {
            var itemSpreadResult = nominationContext.ItemContext.SpreadResult;
            if (itemSpreadResult.AllocatedMarginFromResourcesWithSellRatesTotal.IsZero())
            {
                return;
            }

            var marginPerResourceType = itemSpreadResult.AllocatedMarginFromResourcesWithSellRates;
            // Sum over nullable decimals skips nulls and returns a value, never null.
            if (marginPerResourceType.Values.Sum() > nominationContext.RemainingNominationMarkup)
            {
                var resourceQuotas = marginPerResourceType.CalculateResourceTypeProportionsOfTotal();
                itemSpreadResult.AllocatedMarginFromResourcesWithSellRates = CalculateValuePerResourceType(resourceQuotas, nominationContext.RemainingNominationMarkup);
                // The local variable still holds the dictionary from before the reassignment
                // above, so the overflow is the original sum minus the remaining markup.
                var overflowValue = marginPerResourceType.Values.Sum().Value - nominationContext.RemainingNominationMarkup;

                context.Pools.Margin.AddResourceTypeValueToPool(CalculateValuePerResourceType(resourceQuotas, overflowValue));
            }

            // This subtracts the total as it stands after any capping.
            nominationContext.RemainingNominationMarkup -= itemSpreadResult.AllocatedMarginFromResourcesWithSellRatesTotal;
        }

        public override SpreadNominationMarginProcessorType MarginProcessorType => SpreadNominationMarginProcessorType.MarginFromResourceSellRates;
    }
}
