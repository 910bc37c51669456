using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    /// <summary>
    /// Generator class implementation for spreading of "Sell Rates On Resources" - margin pool type
    /// </summary>
    public class SellRatesOnResourcesMarginSpreadPoolGenerator : SpreadPoolGeneratorBase, ISpreadPoolGenerationStrategy
    {
        /// <summary>
        /// Starts from each resource type's total margin, removes the direct and overhead sell rate
        /// margins, and then adds specific margins back for project currency calculations.
        /// </summary>
        public void Generate(ISpreadCalculatorContext context, ISpreadPoolGenerationContext generationContext)
        {
            var resourceTypeTotalMargin = context.ProjectMarginResults.ResourceTypeMarginResults
                .ToDictionary(k => k.Key, v => (decimal?)v.Value.TotalMargin);

            // Values are added before anything is removed, so the net margin for a resource type
            // is TotalMargin minus both sell rate margins, e.g. 100 - 30 - 10 = 60.
            context.Pools.Margin.AddResourceTypeValueToPool(resourceTypeTotalMargin);

            var overheadTotalMarginWithSellRates = context.ProjectMarginResults.ResourceTypeMarginResults
                .ToDictionary(k => k.Key, v => (decimal?)v.Value.DirectMarginTotalWithSellRates);
            
            var specificOverheadTotalMarginWithSellRates = context.ProjectMarginResults.ResourceTypeMarginResults
                .ToDictionary(k => k.Key, v => (decimal?)v.Value.OverheadMarginTotalWithSellRates);

            // Remove Overhead Margins
            // They're always in project currency and in spreading that's what we're aiming at
            // (that's all there is) - we re-add them later by adding them to specific margin pools
            context.Pools.Margin.RemoveResourceTypeValueFromPool(overheadTotalMarginWithSellRates);
            // The overhead sell rate margin taken out here is added to the overhead pool by the
            // overhead generator, so it is counted once and not twice.
            context.Pools.Margin.RemoveResourceTypeValueFromPool(specificOverheadTotalMarginWithSellRates);

            // Re-add specific margin to pool to pool for project currency calcs only
            AddSpecificMarginForProject(context);

            // Extra Margin
            // Extra margin for the entity doesn't exist (can happen if users update spreadsheet rows with .PRJ and other formats)
            // so, move the margin to the main margin pool spread instead of having it "insert new immovable margin",
            // not just in this service, but generally in the application on any entity margin...
            SpreadInvalidSpecificMarginToGeneralMarginPool(context, context.ExtraMarginByItemId,
                i => new Calretec.ExpertEstimation.ProjectMessageTypes.Spreading.InvalidSpecificExtraMarginProjectMessage(i.LineNumber, i.Id));

            // Override Margin
            // As above...
            SpreadInvalidSpecificMarginToGeneralMarginPool(context, context.OverrideMarginByItemId,
                i => new Calretec.ExpertEstimation.ProjectMessageTypes.Spreading.InvalidSpecificOverrideMarginProjectMessage(i.LineNumber, i.Id));
        }

        public CalculateResourceSellRateMode SellRateMode => CalculateResourceSellRateMode.SellRatesOnResources;
    }
}
