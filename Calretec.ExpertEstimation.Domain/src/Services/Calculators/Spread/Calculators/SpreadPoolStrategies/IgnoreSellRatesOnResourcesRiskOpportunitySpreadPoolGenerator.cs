/*
 * Fills the risk and opportunity pool with each resource type's risk and opportunity total from
 * the estimated costs. Escalation is not considered, and no other pool is touched.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class IgnoreSellRatesOnResourcesRiskOpportunitySpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // There is one entry per resource type in the estimated costs, keyed the same way as
            // the costs.
            var totalPerResourceTypes = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.RiskAndOpportunitiesTotal);

            context.Pools.RiskAndOpportunity.AddResourceTypeValueToPool(totalPerResourceTypes);
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    }
}
