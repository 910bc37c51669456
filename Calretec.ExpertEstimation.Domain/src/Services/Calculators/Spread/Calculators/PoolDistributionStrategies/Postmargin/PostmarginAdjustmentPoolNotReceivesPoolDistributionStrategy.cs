/*
 * Supplies a zero post-margin adjustment for any item that does not receive post-adjustment
 * spread. Selection looks only at that item flag, so the calculation type and the allocation
 * settings do not matter. SpreadPoolAmountOnItem uses no factor and no item totals.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Postmargin
{
    public class PostmarginAdjustmentPoolNotReceivesPoolDistributionStrategy :
        PostMarginAdjustmentPoolDisributionStrategyBase
    {
        #region Constructors
        public PostmarginAdjustmentPoolNotReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
            : base(poolFactorCalculators)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Opposite flag test to both receives strategies, so it never matches the same item as
        /// either of them.
        /// </summary>
        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
            => !itemContext.SpreadItem.ReceivesPostAdjustmentSpread;

        #endregion

        #region Protected Methods
        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // Keys come from CommonConstants.NonGroupResourceTypes, not the item's totals, so each
            // of those types gets an explicit 0.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0m);
        }
        #endregion
    }
}
