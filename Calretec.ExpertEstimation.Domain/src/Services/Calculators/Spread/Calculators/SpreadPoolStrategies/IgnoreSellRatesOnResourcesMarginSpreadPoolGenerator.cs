/*
 * Fills the margin pool with each resource type's total margin and then adds project-level
 * specific margin through the base class. Per-item extra margins and override margins that are
 * invalid are then passed back to the general margin pool. Each kind raises its own project
 * message carrying the item's line number and id.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public class IgnoreSellRatesOnResourcesMarginSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            // The cast to nullable decimal matches the value type used by the pool methods. Every
            // resource type in the margin results gets an entry.
            var totalPerResourceTypes = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?) v.Value.TotalMargin);

            context.Pools.Margin.AddResourceTypeValueToPool(totalPerResourceTypes);

            AddSpecificMarginForProject(context);

            // Extra margins are handled before override margins, with each kind read from its own
            // per-item map on the context.
            SpreadInvalidSpecificMarginToGeneralMarginPool(context, context.ExtraMarginByItemId, i => new InvalidSpecificExtraMarginProjectMessage(i.LineNumber, i.Id));
            SpreadInvalidSpecificMarginToGeneralMarginPool(context, context.OverrideMarginByItemId, i => new InvalidSpecificOverrideMarginProjectMessage(i.LineNumber, i.Id));
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.IgnoreSellRates;
    }
}
