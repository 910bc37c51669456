/*
 * Implements the relative-sum formula function in five overloads, chosen by context type: direct
 * schedule, direct spread, direct escalation, overhead schedule and overhead escalation. Each
 * overload walks backwards in line-number order from the line just above the current one. It
 * gathers earlier lines until it reaches an earlier relative-summation line under the same parent,
 * which is not taken. The gathered lines are filtered: rate-only lines, lines whose formula
 * excludes them from other formulas, and excluded lines drop out. Their results are then summed
 * into the current line's context. The schedule overloads rebuild resource usage before deriving
 * carbon factor usage from it, so that order matters.
 */
namespace Calretec.ExpertEstimation.Server.Calculations.ExpressionLanguage.Functions.Summation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
    using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Utils;

    /// <summary>
    /// Every overload below carries the same attributes and Description text, apart from the
    /// attribute naming the context it is available in.
    /// </summary>
    [FunctionAlias("rsum")]
    public static class RelativeSumFunction
    {
        /// <summary>
        /// Shared by the Description attribute of all five overloads, so changing it changes the
        /// description attached to each of them.
        /// </summary>
        public const string Description =
            "Sums the Escalation Totals of sibling items between the current item and the previous usage of RelativeSum";

        /// <summary>
        /// Single static instance used by the direct and overhead schedule overloads to turn
        /// rebuilt resource usage into carbon factor usage.
        /// </summary>
        internal static readonly CarbonFactorCalculator CarbonFactorCalculator = new CarbonFactorCalculator();

        /// <summary>
        /// Direct cost schedule overload: collects earlier sibling lines back to the previous
        /// relative-sum sibling. It then replaces the current line's resource usage, resource type
        /// totals, estimated and anticipated totals with sums over those lines.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [RelativeSummationFunction]
        [FunctionAvailableInDirectCostSchedule]
        [System.ComponentModel.Description(Description)]
        public static void Function(DirectCostScheduleItemCalculationContext context)
        {
            // The current item supplies the line number and ParentId that bound the backwards
            // walk.
            var currentScheduleItem = context.ParentContext.ItemsById[context.CurrentLine.Id];


            // Materialised once so the parent check below can search every item, not just the
            // lines in the window.
            var items = context.ParentContext.ItemsById.Values.ToArray();
            var itemsToRelativeSummarize = context.ParentContext.ItemReferencesById.Values
                                            .WithoutNullElements(l => l.ItemResult)
                                            .OrderByDescending(l => l.Item.LineNumber)
                                            .SkipWhile(l => l.Item.LineNumber >= currentScheduleItem.LineNumber)
                                            .Where(l => l.Item.ParentId == currentScheduleItem.ParentId)
                                            .TakeWhile(l => l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.IsRelativeSummationFormula)
                                            .ToArray();

            // Drops rate-only lines, lines whose formula excludes them from other formulas, and
            // lines whose effective parent fails the parent check. Dropped lines still count
            // toward the referenced range below.
            var itemsIncluded = itemsToRelativeSummarize
                                .Where(l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly
                                         && (l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas)
                                         && ItemIsIncludedBasedOnParentItem(l.Item, items))
                                .ToArray();

            // Anticipated figures use only lines not excluded from the project whose anticipated
            // total passes IsNotNullOrZero.
            var itemsIncludedForTotal = itemsIncluded
                                        .Where(l => !l.Item.ExcludedFromProject
                                                 && l.ItemResult.AnticipatedTotal.IsNotNullOrZero())
                                        .ToArray();

            // Estimated totals and resource usage use a separate set filtered on
            // IsEffectivelyExcluded instead, so a line can feed one set and not the other.
            var itemsIncludedForSummation = itemsIncluded
                                            .Where(l => !l.ItemResult.IsEffectivelyExcluded)
                                            .ToArray();


            // Taken from the unfiltered window, so lines removed by the inclusion filters still
            // mark the range as referenced.
            var referencedLineNumbers = itemsToRelativeSummarize.Select(v => v.Item.LineNumber).ToArray();


            context.ReferencedLineNumbers = !referencedLineNumbers.Any() ? [] : [new Range<int>(referencedLineNumbers.Min(), currentScheduleItem.LineNumber - 1)];

            // Cleared before adding so a recalculation does not build on the previous result; each
            // included line's usage is added with a factor of one.
            context.CurrentLine.CostEstimateResourceUsage.Clear();
            context.CurrentLine.CostEstimateResourceUsage.AddQuantities(itemsIncludedForSummation.Select(l => l.ItemResult.CostEstimateResourceUsage), decimal.One);


            ((IAccumulateResourceUsage)context.CurrentLine).ResourceUsage.Clear();
            ((IAccumulateResourceUsage)context.CurrentLine).ResourceUsage.AddQuantities(itemsIncludedForSummation.Select(l => l.ItemResult.ResourceUsage), decimal.One);

            // Only resource types already present as keys on the current line are recalculated.
            // The keys are copied to an array first so the loop does not enumerate the collection
            // it writes into.
            foreach (var resourceType in context.CurrentLine.ResourceTypeTotals.Keys.ToArray())
            {
                context.CurrentLine.ResourceTypeTotals[resourceType] = itemsIncludedForSummation.Sum(l => l.ItemResult.ResourceTypeTotals[resourceType]);
            }

            // EstimatedTotal sums the summation set while AnticipatedTotal sums the total set, so
            // the two can cover different lines.
            context.EstimatedTotal =
                itemsIncludedForSummation.Sum(l => l.ItemResult.EstimatedTotal);

            context.AnticipatedTotal =
                itemsIncludedForTotal.Sum(l => l.ItemResult.AnticipatedTotal);

            // Within the total set, only lines whose cost estimate total passes IsNotNullOrZero
            // contribute. The anticipated check repeats the filter already applied to that set.
            var costEstimateTotal =
                itemsIncludedForTotal
                    .Where(l => l.ItemResult.AnticipatedTotal.IsNotNullOrZero() && l.ItemResult.CostEstimateEstimatedTotal.IsNotNullOrZero())
                    .Sum(l => l.ItemResult.CostEstimateEstimatedTotal);

            // Relative difference of the cost estimate total from the anticipated total: 110
            // against 100 gives 0.1, and 90 against 100 gives -0.1. It is null when the cost
            // estimate total sums to zero.
            context.AnticipatedPercentageDifference = costEstimateTotal == 0
                                                          ? null
                                                          : ((costEstimateTotal - context.AnticipatedTotal) / context.AnticipatedTotal);

            // Must run after usage has been rebuilt above, because carbon factor usage is
            // calculated from the current line's cost estimate usage and the calculated resources.
            context.CurrentLine.CarbonFactorUsage = CarbonFactorCalculator.CalculateItemUsage(
                context.CurrentLine.CostEstimateResourceUsage,
                context.ParentContext.CalculatedResourcesById);

            // The combined figure uses the full resource usage rather than the cost estimate
            // usage.
            context.CurrentLine.CombinedCarbonFactorUsage = CarbonFactorCalculator.CalculateItemUsage(
                context.CurrentLine.ResourceUsage,
                context.ParentContext.CalculatedResourcesById);
        }

        /// <summary>
        /// Only the immediate effective parent is checked, found by a linear search of items. A
        /// line with an empty EffectiveParentId is included. A line whose parent cannot be found,
        /// or whose parent is excluded from the project or rate-only, is excluded.
        /// </summary>
        private static bool ItemIsIncludedBasedOnParentItem(ICostScheduleItem item, IEnumerable<ICostScheduleItem> items)
        {
            if (item.EffectiveParentId == Guid.Empty)
            {
                return true;
            }

            var parent = items.FirstOrDefault(i => i.Id == item.EffectiveParentId);
            if (parent != null && !parent.ExcludedFromProject && parent.ItemType != CostScheduleItemType.RateOnly)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Spread overload: sums the spread results of earlier lines into the current line and
        /// derives its effective markup. It does not keep only siblings: any earlier line numbered
        /// after the parent's line is considered, including deeper-nested ones. The walk stops only
        /// at a relative-sum line sharing the current line's parent.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [RelativeSummationFunction]
        [FunctionAvailableInDirectCostScheduleSpread]
        [System.ComponentModel.Description(Description)]
        public static void Function(DirectCostScheduleItemSpreadCalculationContext context)
        {
            var currentScheduleItem = context.ParentContext.ItemsById[context.CurrentLineDirectCalculationResult.Id];
            // Null for a top-level line or when the parent id is not in ItemsById. In that case no
            // lower bound applies and the walk runs until a stopping line or the start of the
            // schedule.
            var parentItem = currentScheduleItem.ParentId != Guid.Empty
                                 ? context.ParentContext.ItemsById.GetValueOrDefault(currentScheduleItem.ParentId)
                                 : null;

            var itemsToAggregate = context.ParentContext.ItemsById.Values
                                         .OrderByDescending(l => l.LineNumber)
                                         .SkipWhile(l => l.LineNumber >= currentScheduleItem.LineNumber)
                                         .Where(l => parentItem == null || l.LineNumber > parentItem.LineNumber)
                                         .TakeWhile(l => l.CompiledFormula == null || !l.CompiledFormula.IsRelativeSummationFormula || l.ParentId != currentScheduleItem.ParentId)
                                         .Where(l => l.ItemType != CostScheduleItemType.RateOnly)
                                         .Where(l => !l.IsEffectivelyExcluded)
                                         .Where(l => l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)
                                         .Where(l => context.ParentContext.AllLineSpreadResultsById.ContainsKey(l.Id))
                                         .Select(l => context.ParentContext.AllLineSpreadResultsById[l.Id])
                                         .ToArray();

            // Sell totals and tax are plain sums over the aggregated spread results.
            context.SellTotal = itemsToAggregate.Sum(l => l.SellTotal);
            context.SellTotalIncludingTax = itemsToAggregate.Sum(l => l.SellTotalIncludingTax);
            context.TaxAmount = itemsToAggregate.Sum(l => l.TaxAmount);

            // Each spread category is merged per resource type, so a type held by only some lines
            // still appears in the result.
            context.HiddenItemSpread = CombineTotalResourceTypeValues(itemsToAggregate.Select(i => i.HiddenItemSpread.TotalValuePerResourceType).ToArray());
            context.OverheadSpread = CombineTotalResourceTypeValues(itemsToAggregate.Select(i => i.OverheadSpread.TotalValuePerResourceType).ToArray());
            context.RiskAndOpportunitySpread = CombineTotalResourceTypeValues(itemsToAggregate.Select(i => i.RiskAndOpportunitySpread.TotalValuePerResourceType).ToArray());
            context.PreMarginAdjustmentSpread = CombineTotalResourceTypeValues(itemsToAggregate.Select(i => i.PreMarginAdjustmentSpread.TotalValuePerResourceType).ToArray());
            context.MarginSpread = CombineTotalResourceTypeValues(itemsToAggregate.Select(i => i.MarginSpread.TotalValuePerResourceType).ToArray());
            context.PostMarginAdjustmentSpread = CombineTotalResourceTypeValues(itemsToAggregate.Select(i => i.PostMarginAdjustmentSpread.TotalValuePerResourceType).ToArray());

            // Types are gathered across all aggregated lines, and each type merges only the lines
            // that hold it. Keys the context already has for types absent from every aggregated
            // line are left as they were.
            var unitQuantityResourceTypes = itemsToAggregate.SelectMany(r => r.UnitQuantitiesFromSpreadPerResourceType.Keys).Distinct().ToArray();

            foreach (var type in unitQuantityResourceTypes)
            {
                context.UnitQuantitiesFromSpreadPerResourceType[type] = itemsToAggregate.Where(r => r.UnitQuantitiesFromSpreadPerResourceType.ContainsKey(type))
                                                                                   .Select(r => r.UnitQuantitiesFromSpreadPerResourceType[type])
                                                                                   .ToArray()
                                                                                   .MergeDecimalLookups();
            }

            // Carbon factor quantities follow the same per-type merge as the unit quantities
            // above.
            var carbonFactorQuantityResourceTypes = itemsToAggregate.SelectMany(r => r.CarbonFactorQuantitiesFromSpreadPerResourceType.Keys).Distinct().ToArray();

            foreach (var type in carbonFactorQuantityResourceTypes)
            {
                context.CarbonFactorQuantitiesFromSpreadPerResourceType[type] = itemsToAggregate.Where(r => r.CarbonFactorQuantitiesFromSpreadPerResourceType.ContainsKey(type))
                                                                                   .Select(r => r.CarbonFactorQuantitiesFromSpreadPerResourceType[type])
                                                                                   .ToArray()
                                                                                   .MergeDecimalLookups();
            }


            // A zero estimated total would make the markup divide by zero, so markup is set to
            // null and the method returns; the sums above are already set.
            if (context.CurrentLineDirectCalculationResult.EstimatedTotal == 0)
            {
                context.EffectiveMarkup = null;
                return;
            }

            // Markup relative to the line's estimated total: sell 120 on estimated 100 gives 0.2.
            context.EffectiveMarkup = (context.SellTotal - context.CurrentLineDirectCalculationResult.EstimatedTotal) /
                                      context.CurrentLineDirectCalculationResult.EstimatedTotal;
        }

        /// <summary>
        /// Direct escalation overload: uses the same sibling walk as the direct schedule overload.
        /// It keeps lines that are not rate-only, not effectively excluded and not excluded by
        /// their formula, and adds their item total escalation values to the current line. The
        /// parent check used by the schedule overloads is not applied here.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [RelativeSummationFunction]
        [FunctionAvailableInDirectCostScheduleEscalation]
        [System.ComponentModel.Description(Description)]
        public static void Function(DirectCostScheduleItemEscalationCalculationContext context)
        {
            // The current item comes from the reference map, which supplies the line number and
            // ParentId for the walk.
            var currentScheduleItem = context.ParentContext.DirectItemReferencesById[context.CurrentLineDirectCalculationResult.Id].Item;
            // Each kept line's escalated values are read by its result id, and null entries are
            // removed before their item totals are taken.
            var escalations = context.ParentContext.DirectItemReferencesById.Values
                                     .OrderByDescending(l => l.Item.LineNumber)
                                     .SkipWhile(l => l.Item.LineNumber >= currentScheduleItem.LineNumber)
                                     .Where(l => l.Item.ParentId == currentScheduleItem.ParentId)
                                     .TakeWhile(l => l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.IsRelativeSummationFormula)
                                     .Where(l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly)
                                     .Where(l => !l.ItemResult.IsEffectivelyExcluded)
                                     .Where(l => l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas)
                                     .Select(l => context.ParentContext.ScheduleItemEscalatedValues[l.ItemResult.Id])
                                     .WithoutNullElements()
                                     .ToArray()
                                     .Select(i => i.ItemTotalResourceEscalationValues).ToArray();


            // Both collections receive the item total escalation values of the summed lines.
            context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues.AddValues(escalations);
            context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues.AddValues(escalations);
        }

        /// <summary>
        /// Overhead schedule overload: follows the same steps as the direct schedule overload. The
        /// anticipated total here sums ItemAnticipatedTotal, while the filters still test
        /// AnticipatedTotal.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [RelativeSummationFunction]
        [FunctionAvailableInOverheadCostSchedule]
        [System.ComponentModel.Description(Description)]
        public static void Function(OverheadCostScheduleItemCalculationContext context)
        {
            var currentScheduleItem = context.ParentContext.ItemsById[context.CurrentLine.Id];

            var items = context.ParentContext.ItemsById.Values.ToArray();
            // Same backwards sibling walk as the direct overload: it stops at, and leaves out, the
            // previous sibling using a relative summation formula.
            var itemsToRelativeSummarize = context.ParentContext.ItemReferencesById.Values
                                                  .WithoutNullElements(l => l.ItemResult)
                                                  .OrderByDescending(l => l.Item.LineNumber)
                                                  .SkipWhile(l => l.Item.LineNumber >= currentScheduleItem.LineNumber)
                                                  .Where(l => l.Item.ParentId == currentScheduleItem.ParentId)
                                                  .TakeWhile(l => l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.IsRelativeSummationFormula)
                                                  .ToArray();

            var itemsIncluded = itemsToRelativeSummarize
                                .Where(l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly
                                         && (l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas)
                                         && ItemIsIncludedBasedOnParentItem(l.Item, items))
                                .ToArray();


            var itemsIncludedForTotal = itemsIncluded
                                        .Where(l => !l.Item.ExcludedFromProject
                                                 && l.ItemResult.AnticipatedTotal.IsNotNullOrZero())
                                        .ToArray();

            // Summation set filtered on IsEffectivelyExcluded, independent of the total set above.
            var itemsIncludedForSummation = itemsIncluded
                                            .Where(l => !l.ItemResult.IsEffectivelyExcluded)
                                            .ToArray();


            var referencedLineNumbers = itemsToRelativeSummarize.Select(v => v.Item.LineNumber).ToArray();


            // The range runs from the lowest window line to the line above the current one; an
            // empty window gives no ranges.
            context.ReferencedLineNumbers = !referencedLineNumbers.Any() ? [] : [new Range<int>(referencedLineNumbers.Min(), currentScheduleItem.LineNumber - 1)];

            context.CurrentLine.CostEstimateResourceUsage.Clear();
            context.CurrentLine.CostEstimateResourceUsage.AddQuantities(itemsIncludedForSummation.Select(l => l.ItemResult.CostEstimateResourceUsage), decimal.One);

            // Resource usage is reached directly here, without the interface cast the direct
            // overload uses.
            context.CurrentLine.ResourceUsage.Clear();
            context.CurrentLine.ResourceUsage.AddQuantities(itemsIncludedForSummation.Select(l => l.ItemResult.ResourceUsage), decimal.One);

            foreach (var resourceType in context.CurrentLine.ResourceTypeTotals.Keys.ToArray())
            {
                context.CurrentLine.ResourceTypeTotals[resourceType] = itemsIncludedForSummation.Sum(l => l.ItemResult.ResourceTypeTotals[resourceType]);
            }

            context.EstimatedTotal =
                itemsIncludedForSummation.Sum(l => l.ItemResult.EstimatedTotal);

            // Sums ItemAnticipatedTotal, whereas the set above and the cost estimate filter below
            // test AnticipatedTotal.
            context.AnticipatedTotal =
                itemsIncludedForTotal.Sum(l => l.ItemResult.ItemAnticipatedTotal);

            var costEstimateTotal =
                itemsIncludedForTotal
                    .Where(l => l.ItemResult.AnticipatedTotal.IsNotNullOrZero() && l.ItemResult.CostEstimateEstimatedTotal.IsNotNullOrZero())
                    .Sum(l => l.ItemResult.CostEstimateEstimatedTotal);

            // Null when the cost estimate total sums to zero; otherwise the difference is relative
            // to the anticipated total summed above.
            context.AnticipatedPercentageDifference = costEstimateTotal == 0
                                                          ? null
                                                          : ((costEstimateTotal - context.AnticipatedTotal) / context.AnticipatedTotal);


            // Built after usage is rebuilt, as in the direct overload.
            context.CurrentLine.CarbonFactorUsage = CarbonFactorCalculator.CalculateItemUsage(
                context.CurrentLine.CostEstimateResourceUsage,
                context.ParentContext.CalculatedResourcesById);

            context.CurrentLine.CombinedCarbonFactorUsage = CarbonFactorCalculator.CalculateItemUsage(
                context.CurrentLine.ResourceUsage,
                context.ParentContext.CalculatedResourcesById);
        }

        /// <summary>
        /// Overhead escalation overload: mirrors the direct escalation overload but walks
        /// OverheadItemReferencesById, keyed by the overhead result's id.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [RelativeSummationFunction]
        [FunctionAvailableInOverheadCostScheduleEscalation]
        [System.ComponentModel.Description(Description)]
        public static void Function(OverheadCostScheduleItemEscalationCalculationContext context)
        {
            var currentScheduleItem = context.ParentContext.OverheadItemReferencesById[context.CurrentLineOverheadCalculationResult.Id].Item;
            // Escalated values are read by result id after the sibling walk and filters; null
            // entries are removed before their item totals are taken.
            var escalations = context.ParentContext.OverheadItemReferencesById.Values
                                     .OrderByDescending(l => l.Item.LineNumber)
                                     .SkipWhile(l => l.Item.LineNumber >= currentScheduleItem.LineNumber)
                                     .Where(l => l.Item.ParentId == currentScheduleItem.ParentId)
                                     .TakeWhile(l => l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.IsRelativeSummationFormula)
                                     .Where(l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly)
                                     .Where(l => !l.ItemResult.IsEffectivelyExcluded)
                                     .Where(l => l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas)
                                     .Select(l => context.ParentContext.ScheduleItemEscalatedValues[l.ItemResult.Id])
                                     .WithoutNullElements()
                                     .ToArray()
                                     .Select(i => i.ItemTotalResourceEscalationValues).ToArray();


            context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues.AddValues(escalations);
            context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues.AddValues(escalations);
        }

        /// <summary>
        /// Merges per-resource-type dictionaries by summing each key over the dictionaries that
        /// contain it. Example: one dictionary with 10 for a type and another with 5 for that type
        /// and 2 for a second type give 15 and 2. An empty collection gives an empty dictionary.
        /// </summary>
        private static IDictionary<ResourceType, decimal> CombineTotalResourceTypeValues(ICollection<IDictionary<ResourceType, decimal>> resourceTypeTotals)
        {
            return resourceTypeTotals.SelectMany(i => i.Keys).Distinct().ToDictionary(k => k, v => resourceTypeTotals.Where(i => i.ContainsKey(v)).Sum(i => i[v]));
        }
    }
}
