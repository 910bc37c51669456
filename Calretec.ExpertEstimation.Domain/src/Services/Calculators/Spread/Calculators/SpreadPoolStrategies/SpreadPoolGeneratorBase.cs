/*
 * Shared helpers for spread pool generators: building a resource usage that subtracts one usage
 * from another, and moving specific margins into the general margin pool. Specific margins are
 * summed per resource type over entries that apply to items, and all four margin kinds are added
 * to the same Margin pool. Items that hold specific margin but do not receive margin spread have
 * that margin redirected to the general pool, with a project message.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies
{
    public abstract class SpreadPoolGeneratorBase
    {
        /// <summary>
        /// Copies the item usage at factor 1, then adds the allocated usage at factor -1, giving
        /// item usage minus allocations; for example, 10 units with 4 allocated leaves 6.
        /// </summary>
        protected ResourceUsage CreateResourceUsageExcludingAllocations(ResourceUsage overheadItemResourceUsage, ResourceUsage allocatedOverheadResourceUsage)
        {
            var result = new ResourceUsage(new[] { overheadItemResourceUsage }, 1);
            result.AddQuantities(new[] { allocatedOverheadResourceUsage }, -1); // Add inverse quantities to expected resource usage for item

            return result;
        }

        /// <summary>
        /// Does nothing when there are no project margin results. Otherwise it adds the direct and
        /// overhead extra and override margins per resource type, so all four totals accumulate in
        /// the one Margin pool.
        /// </summary>
        protected void AddSpecificMarginForProject(ISpreadCalculatorContext context)
        {
            if (context.ProjectMarginResults == null)
            {
                return;
            }

            var specificMarginForDirectItems = CalculateSpecificMarginPerResourceType(context.ProjectMarginResults,
                                                                                      rt => rt.DirectItemsExtraMargin);

            var overrideMarginForDirectItems = CalculateSpecificMarginPerResourceType(context.ProjectMarginResults,
                                                                                      rt => rt.DirectItemsOverrideMargin);

            var overrideMarginForOverheadItems = CalculateSpecificMarginPerResourceType(context.ProjectMarginResults,
                                                                                        rt => rt.OverheadItemsExtraMargin);

            var extraMarginForOverheadItems = CalculateSpecificMarginPerResourceType(context.ProjectMarginResults,
                                                                                     rt => rt.OverheadItemsOverrideMargin);

            context.Pools.Margin.AddResourceTypeValueToPool(specificMarginForDirectItems);
            context.Pools.Margin.AddResourceTypeValueToPool(overrideMarginForDirectItems);
            context.Pools.Margin.AddResourceTypeValueToPool(overrideMarginForOverheadItems);
            context.Pools.Margin.AddResourceTypeValueToPool(extraMarginForOverheadItems);

        }

        /// <summary>
        /// Builds one entry per resource type: the sum of MarginTotal over the selected specific
        /// margins whose ApplyToItemType is Item, or 0 when the selected dictionary is null. For
        /// example, item margins of 50 and 30 plus one margin of another item type give 80. The
        /// selector is called twice per entry.
        /// </summary>
        protected IDictionary<ResourceType, decimal?> CalculateSpecificMarginPerResourceType(IProjectMarginResults projectMarginResults,
                                                                                        System.Func<IResourceTypeMarginCalculationResult, IDictionary<System.Guid, ISpecificMarginCalculationResult>> specificMarginsFunc)
        {
            return projectMarginResults.ResourceTypeMarginResults.ToDictionary(
                k => k.Key, // ResourceType
                v =>
                {
                    if (specificMarginsFunc(v.Value) != null)
                    {
                        return specificMarginsFunc(v.Value)
                            .Where(r => r.Value.ApplyToItemType == ApplyMarginToItemType.Item) // scheduling rules only valid for direct items
                            .Sum(r => r.Value.MarginTotal);
                    }
                    return (decimal?)0;
                });
        }

        /// <summary>
        /// For each direct item that does not receive margin spread but has specific margin, adds a
        /// project message built from the item, adds its margin to the general Margin pool, and
        /// removes it from specificMarginByItemId so the caller's dictionary keeps only items that
        /// can receive it.
        /// </summary>
        protected void SpreadInvalidSpecificMarginToGeneralMarginPool(ISpreadCalculatorContext context, IDictionary<System.Guid, Dictionary<ResourceType, decimal?>> specificMarginByItemId, System.Func<IDirectScheduleItemForSpreadCalculations, ProjectMessage> projectMessageFunction)
        {
            foreach (var invalidItem in context.DirectCostScheduleItemsById
                                               .Where(i => !i.Value.ReceivesMarginSpread && specificMarginByItemId
                                                               .ContainsKey(i.Key))
                                               .ToDictionary(k => k.Key, v => v))
            {
                // invalidItem.Value is itself the original key/value pair, so Value.Value is the
                // schedule item passed to the message function.
                context.AddProjectMessage(projectMessageFunction(invalidItem.Value.Value));
                context.Pools.Margin.AddResourceTypeValueToPool(specificMarginByItemId[invalidItem.Key]);
                specificMarginByItemId.Remove(invalidItem.Key);
            }
        }
    }
}
