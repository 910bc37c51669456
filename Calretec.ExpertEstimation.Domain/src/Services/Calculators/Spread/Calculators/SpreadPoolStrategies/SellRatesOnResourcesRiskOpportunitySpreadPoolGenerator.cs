/*
 * Fills the risk and opportunity pool for the SellRatesOnResources mode. It copies each resource
 * type's RiskAndOpportunitiesTotal from the project estimated costs into that pool in a single
 * call, and the generation context is not used.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class SellRatesOnResourcesRiskOpportunitySpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // One entry per resource type key of ResourceTypeCosts, carrying that type's risk and
            // opportunity total unchanged.
            var riskAndOpportunities =
                context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.RiskAndOpportunitiesTotal);

            context.Pools.RiskAndOpportunity.AddResourceTypeValueToPool(riskAndOpportunities);
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
