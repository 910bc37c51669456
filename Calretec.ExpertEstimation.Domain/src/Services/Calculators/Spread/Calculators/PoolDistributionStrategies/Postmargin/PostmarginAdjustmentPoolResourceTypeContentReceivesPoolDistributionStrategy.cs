/*
 * Works out the post-margin adjustment pool's uplift per resource type for items that receive
 * post-adjustment spread, when the calculation type is ResourceTypeContent. Totals are chosen by
 * AllocationsBeforePostMarginSpread, and one pool factor calculator is located with the
 * normal-spread criterion null. That calculator then yields a separate factor for each resource
 * type.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Postmargin
{
    public class PostmarginAdjustmentPoolResourceTypeContentReceivesPoolDistributionStrategy
        : PostMarginAdjustmentPoolDisributionStrategyBase
    {
        #region Constructors
        public PostmarginAdjustmentPoolResourceTypeContentReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(poolFactorCalculators)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Mirrors the item-value strategy but for ResourceTypeContent.
        /// AllocationsReceiveNormalSpread is not consulted.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
            => context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
            && itemContext.SpreadItem.ReceivesPostAdjustmentSpread;
        #endregion

        #region Protected Methods
        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // With AllocationsBeforePostMarginSpread set, the uplift is taken on totals that
            // include allocations; otherwise on the base totals.
            var amounts = context.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // Null is the normal-spread argument. Duplicate matches throw from SingleOrDefault,
            // and no match throws ExpertEstimationException.
            var factorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread, null))
                    ?? throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread}].");

            var result = amounts.ToDictionary
            (
                k => k.Key,
                v =>
                {
                    // The key is passed so the factor can differ per resource type, with one call
                    // for each entry.
                    var factor = factorCalculator.CalculateFactor(context, v.Key);

                    // A type with 40 and factor 1.5 gives 20. A zero factor gives 0 for that type
                    // instead of −40, and a null amount stays null.
                    return factor != 0
                        ? (v.Value * factor) - v.Value
                        : 0m;
                }
            );

            return result;
        }
        #endregion
    }
}
