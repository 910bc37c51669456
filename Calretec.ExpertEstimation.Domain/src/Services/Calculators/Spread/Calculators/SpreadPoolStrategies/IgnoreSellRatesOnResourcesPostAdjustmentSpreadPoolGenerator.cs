/*
 * Fills the post-margin adjustment pool with each resource type's post-margin adjustment from the
 * project's margin results. Escalation is not considered, and no other pool is touched.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class IgnoreSellRatesOnResourcesPostAdjustmentSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // The cast to nullable decimal matches the pool's value type. Every resource type in
            // the margin results gets an entry, including those with zero amounts.
            var totalPerResourceTypes = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?) v.Value.PostmarginAdjustment);

            context.Pools.PostmarginAdjustment.AddResourceTypeValueToPool(totalPerResourceTypes);
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    }
}
