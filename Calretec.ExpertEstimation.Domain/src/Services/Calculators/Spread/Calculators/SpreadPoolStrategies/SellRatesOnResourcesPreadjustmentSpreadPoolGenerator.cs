/*
 * Fills the premargin adjustment pool for the SellRatesOnResources mode. It copies each resource
 * type's PremarginAdjustmentsTotal from the project estimated costs into the pool in a single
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
    public class SellRatesOnResourcesPreadjustmentSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // ToDictionary keeps one entry per resource type key of ResourceTypeCosts, whatever
            // its total.
            var preAdjustments =
                context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.PremarginAdjustmentsTotal);

            context.Pools.PremarginAdjustment.AddResourceTypeValueToPool(preAdjustments);
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
