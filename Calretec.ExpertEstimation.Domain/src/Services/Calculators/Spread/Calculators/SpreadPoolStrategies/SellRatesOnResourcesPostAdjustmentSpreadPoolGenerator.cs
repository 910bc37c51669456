/*
 * Adds each resource type's post-margin adjustment from the project margin results to the
 * post-margin adjustment pool, and nothing more.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    /// <summary>
    /// Generator class implementation for spreading of "Sell Rates On Resources" - post-margin adjustment pool type
    /// </summary>
    public class SellRatesOnResourcesPostAdjustmentSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // Values are cast to decimal? to match the dictionary type the pool method takes;
            // types with no margin result get no entry.
            var resourceTypePostMarginAdjustments = context.ProjectMarginResults.ResourceTypeMarginResults
                .ToDictionary(k => k.Key, v => (decimal?)v.Value.PostmarginAdjustment);

            context.Pools.PostmarginAdjustment.AddResourceTypeValueToPool(resourceTypePostMarginAdjustments);
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
