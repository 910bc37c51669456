/*
 * Limits an item's specific extra margin to the markup the nomination still has left, and uses up
 * that markup. It does nothing when the nomination has an override margin, because that case
 * belongs to the override processor. Any part of the extra margin above the remaining markup is
 * split by resource type and put back into the shared margin pool.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor
{
    public class ExtraMarginAppliedToItemMarginNominationProcessor : NominationMarginProcessorBase
    {
        public override void Process(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context)
        {
            if (nominationContext.HasOverrideMargin)
            {
                return;
            }

            var itemSpreadResult = nominationContext.ItemContext.SpreadResult;
            if (itemSpreadResult.AllocatedSpecificExtraMarginTotal.IsZero())
            {
                return;
            }

            // For example, a total of 100 split as 60 and 40 against 70 remaining gives shares of
            // 0.6 and 0.4. The item keeps 42 and 28, and the pool gets 18 and 12 of the 30
            // overflow.
            if (itemSpreadResult.AllocatedSpecificExtraMarginTotal > nominationContext.RemainingNominationMarkup)
            {
                var resourceQuotas = itemSpreadResult.AllocatedSpecificExtraMargin.CalculateResourceTypeProportionsOfTotal();
                var overflowValue = itemSpreadResult.AllocatedSpecificExtraMarginTotal - nominationContext.RemainingNominationMarkup;

                itemSpreadResult.AllocatedSpecificExtraMargin = CalculateValuePerResourceType(resourceQuotas, nominationContext.RemainingNominationMarkup);
                context.Pools.Margin.AddResourceTypeValueToPool(CalculateValuePerResourceType(resourceQuotas, overflowValue));
            }

            // This subtracts the item's total as it stands after any capping above.
            nominationContext.RemainingNominationMarkup -= itemSpreadResult.AllocatedSpecificExtraMarginTotal;
        }

        public override SpreadNominationMarginProcessorType MarginProcessorType => SpreadNominationMarginProcessorType.ExtraMarginAppliedToItem;
    }
}
