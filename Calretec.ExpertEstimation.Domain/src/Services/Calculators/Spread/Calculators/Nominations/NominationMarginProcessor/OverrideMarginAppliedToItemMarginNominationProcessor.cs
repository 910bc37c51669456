/*
 * Limits an item's specific override margin to the nomination's remaining markup, and uses up that
 * markup. It runs only when the nomination has an override margin, which is the reverse of the
 * extra-margin processor. When the override total exceeds what is left, the item keeps a share per
 * resource type scaled to the remaining markup. The overflow, split by the same shares, goes to
 * the shared margin pool.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor
{
    public class OverrideMarginAppliedToItemMarginNominationProcessor : NominationMarginProcessorBase
    {
        public override void Process(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context)
        {
            if (!nominationContext.HasOverrideMargin)
            {
                return;
            }

            var itemSpreadResult = nominationContext.ItemContext.SpreadResult;
            if (itemSpreadResult.AllocatedSpecificOverrideMarginTotal.IsZero())
            {
                return;
            }

            // For example, an override total of 50 split 20 and 30 against 40 remaining gives
            // shares of 0.4 and 0.6. The item keeps 16 and 24, and the pool gets 4 and 6.
            if (itemSpreadResult.AllocatedSpecificOverrideMarginTotal > nominationContext.RemainingNominationMarkup)
            {
                var resourceQuotas = itemSpreadResult.AllocatedSpecificOverrideMargin.CalculateResourceTypeProportionsOfTotal();
                var overflowValue = itemSpreadResult.AllocatedSpecificOverrideMarginTotal - nominationContext.RemainingNominationMarkup;

                itemSpreadResult.AllocatedSpecificOverrideMargin = CalculateValuePerResourceType(resourceQuotas, nominationContext.RemainingNominationMarkup);
                context.Pools.Margin.AddResourceTypeValueToPool(CalculateValuePerResourceType(resourceQuotas, overflowValue));
            }

            // This subtracts the override total as it stands after any capping.
            nominationContext.RemainingNominationMarkup -= itemSpreadResult.AllocatedSpecificOverrideMarginTotal;
        }

        public override SpreadNominationMarginProcessorType MarginProcessorType => SpreadNominationMarginProcessorType.OverrideMarginAppliedToItem;
    }
}
