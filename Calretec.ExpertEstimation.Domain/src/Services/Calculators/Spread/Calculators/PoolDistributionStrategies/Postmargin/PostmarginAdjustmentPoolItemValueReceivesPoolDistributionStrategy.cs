/*
 * Works out the post-margin adjustment pool's uplift on each resource-type total of an item that
 * receives post-adjustment spread, when spread is calculated by item value. The totals used depend
 * on AllocationsBeforePostMarginSpread, and the matching pool factor calculator is looked up with
 * its normal-spread criterion left null. One factor computed for the whole item is applied to
 * every total.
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
    public class PostmarginAdjustmentPoolItemValueReceivesPoolDistributionStrategy
        : PostMarginAdjustmentPoolDisributionStrategyBase
    {
        #region Constructors
        public PostmarginAdjustmentPoolItemValueReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(poolFactorCalculators)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Unlike the overhead strategies, AllocationsReceiveNormalSpread plays no part in this
        /// choice.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
            => context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ItemValue
            && itemContext.SpreadItem.ReceivesPostAdjustmentSpread;

        #endregion

        #region Protected Methods
        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            var amounts = context.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread
                ? itemContext.TotalsIncludingAllocations
                : itemContext.SpreadItem.BaseResourceTypeTotals;

            // Passes null as the normal-spread argument, as the error message records. More than
            // one match throws from SingleOrDefault, and no match throws
            // ExpertEstimationException.
            var factorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread, null))
                    ?? throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: null, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread}].");

            // Computed once, without a resource type, and shared by every entry below.
            var factor = factorCalculator.CalculateFactor(context);

            // Amount × factor − amount: 80 with factor 1.25 gives 20. A zero factor gives 0 rather
            // than −80, and null amounts stay null.
            var result = amounts.ToDictionary
            (
                k => k.Key,
                v => factor != 0
                    ? (v.Value * factor) - v.Value
                    : 0m
            );

            return result;
        }
        #endregion
    }
}
