/*
 * Gives an item that does not receive the risk and opportunity spread a zero share. Each type in
 * CommonConstants.NonGroupResourceTypes maps to 0. The test ignores the calculation type, so this
 * strategy applies under any calculation type.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.RiskAndOpportunities
{
    public class RiskAndOpportunityPoolNotReceivesPoolDistributionStrategy : RiskAndOpportunityPoolDistributionStrategyBase
    {
        public RiskAndOpportunityPoolNotReceivesPoolDistributionStrategy(IEnumerable<IPoolFactorCalculator> poolFactorCalculators) : base(poolFactorCalculators)
        {
        }

        public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            return !itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread;
        }

        protected override IDictionary<ResourceType, decimal?> SpreadPoolAmountOnItem(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
        {
            // The keys come from the constant list, so the result may differ from the item's own
            // resource types.
            return CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0);
        }
    }
}
