/*
 * Implements the summing formula for cost schedule lines. There is one Function overload per
 * calculation context: direct cost schedule, direct spread, direct escalation, overhead escalation
 * and overhead cost schedule. Each overload picks the lines whose line numbers the references
 * cover, and drops RateOnly lines, the current line itself and lines whose compiled formula is
 * flagged ExcludesLineFromOtherFormulas. It then writes the aggregated totals into the context or
 * the current line's result. In the cost schedule overloads, resource usage must be cleared and
 * refilled before carbon factor usage is computed from it. The private and public combine helpers
 * merge per-resource-type dictionaries for the spread overload.
 */
namespace Calretec.ExpertEstimation.Server.Calculations.ExpressionLanguage.Functions.Summation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using LineReference = Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.LineReference;

    /// <summary>
    /// The overloads share the name Function and differ only in the context type; the attributes on
    /// each mark which schedule or stage it is available in.
    /// </summary>
    public static class SumFunction
    {
        /// <summary>
        /// Summing for a direct cost schedule line. The referenced lines are split into an
        /// anticipated set and an included set, and the current line's resource usage, per-type
        /// totals, estimated and anticipated totals and carbon usage are rebuilt from them.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [FunctionAvailableInDirectCostSchedule]
        [Description("Sums the Direct Total and Sell Total of the specified lines")]
        public static void Function(
            DirectCostScheduleItemCalculationContext context,
            [Description("The lines to sum")] params LineReference[] references)
        {
            // Taken once as an array so every parent lookup in ItemIsIncludedBasedOnParentItem
            // scans the same snapshot.
            var items = context.ParentContext.ItemsById.Values.ToArray();
            var lineResults = context.ParentContext.ItemReferencesById.Values
                .WithoutNullElements(l => l.ItemResult)
                .Where(
                    l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly &&
                         LineReference.AnyContain(references, l.Item.LineNumber) &&
                         l.Item.Id != context.CurrentLine.Id && // Exclude current result from accumulated total
                         (l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas) &&
                         ItemIsIncludedBasedOnParentItem(l.Item, items))
                .ToArray();

            // This filter checks the item's own ExcludedFromProject flag, while the included set
            // checks the result's IsEffectivelyExcluded. The two sets are independent subsets of
            // lineResults.
            var anticipatedLineResults = lineResults
                .Where(l => l.ItemResult.AnticipatedTotal.IsNotNullOrZero() && !l.Item.ExcludedFromProject)
                .ToArray();

            var includedLineResults = lineResults
                .Where(l => !l.ItemResult.IsEffectivelyExcluded)
                .ToArray();

            // Collected once and used to refill both usage collections below.
            var resourcesToAdjust = includedLineResults
                .Select(r => r.ItemResult.CostEstimateResourceUsage)
                .ToArray();

            // Clear resource usage in preparation for sum
            context.CurrentLine.CostEstimateResourceUsage.Clear();
            context.CurrentLine.ResourceUsage.Clear();

            // Both collections are filled from the summed lines' CostEstimateResourceUsage.
            // Without the clears above, re-evaluating the line would add the quantities on top of
            // the previous sum.
            context.CurrentLine.CostEstimateResourceUsage.AddQuantities(resourcesToAdjust);
            context.CurrentLine.ResourceUsage.AddQuantities(resourcesToAdjust);

            // The keys are copied so the loop writes into the dictionary while iterating a
            // separate snapshot. Only resource types already on the current line are filled, and
            // each summed line is expected to hold every one of those types.
            var resourceTypes = context.CurrentLine.ResourceTypeTotals.Keys.ToArray();

            foreach (var resourceType in resourceTypes)
            {
                context.CurrentLine.ResourceTypeTotals[resourceType] = includedLineResults.Sum(
                    l => l.ItemResult.ResourceTypeCostEstimateTotals[resourceType]);
            }

            // EstimatedTotal comes from the included set, whereas AnticipatedTotal comes from the
            // anticipated set and uses ItemAnticipatedTotal.
            context.EstimatedTotal = includedLineResults.Sum(r => r.ItemResult.CostEstimateEstimatedTotal);
            context.AnticipatedTotal = anticipatedLineResults.Sum(r => r.ItemResult.ItemAnticipatedTotal);

            // Only lines that have an anticipated total contribute, and among them only those with
            // a nonzero estimate. For example, with ItemAnticipatedTotal 100 and 50, and estimates
            // 120 and 0, the factor is 120, the anticipated total is 150 and the difference is
            // (120 - 150) / 150 = -0.2.
            var comparisonFactor = anticipatedLineResults.Where(l => l.ItemResult.CostEstimateEstimatedTotal.IsNotNullOrZero()).ToArray().Sum(l => l.ItemResult.CostEstimateEstimatedTotal);

            // When either side is null or zero there is nothing to compare, and dividing by a zero
            // anticipated total is avoided.
            if (!comparisonFactor.IsNullOrZero() && !context.AnticipatedTotal.IsNullOrZero())
            {
                context.AnticipatedPercentageDifference = (comparisonFactor - context.AnticipatedTotal) / context.AnticipatedTotal;
            }
            else
            {
                context.AnticipatedPercentageDifference = null;
            }

            // Must run after the usage collections are refilled above. CarbonFactorUsage derives
            // from CostEstimateResourceUsage and CombinedCarbonFactorUsage from ResourceUsage.
            context.CurrentLine.CarbonFactorUsage = RelativeSumFunction.CarbonFactorCalculator.CalculateItemUsage(context.CurrentLine.CostEstimateResourceUsage, context.ParentContext.CalculatedResourcesById);
            context.CurrentLine.CombinedCarbonFactorUsage = RelativeSumFunction.CarbonFactorCalculator.CalculateItemUsage(context.CurrentLine.ResourceUsage, context.ParentContext.CalculatedResourcesById);
        }

        /// <summary>
        /// Checks only the immediate effective parent, not further ancestors, by a linear search of
        /// items for each call. A parent that is not found in items makes the item excluded.
        /// </summary>
        private static bool ItemIsIncludedBasedOnParentItem(ICostScheduleItem item, IEnumerable<ICostScheduleItem> items)
        {
            // First item is top level so always included
            if (item.EffectiveParentId == Guid.Empty)
            {
                return true;
            }

            // Include/exclude based on the parents item included state
            var parent = items.FirstOrDefault(i => i.Id == item.EffectiveParentId);

            // A missing parent, one excluded from the project or a RateOnly parent each exclude
            // the child.
            return parent != null &&
                   !parent.ExcludedFromProject &&
                   parent.ItemType != CostScheduleItemType.RateOnly;
        }

        /// <summary>
        /// Summing for the spread of a direct line. It filters on the items themselves, with no
        /// parent check, and pairs each with its spread result. It then sums sell and tax totals,
        /// merges the per-resource-type spreads, units and carbon factors, and derives the
        /// effective markup.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [FunctionAvailableInDirectCostScheduleSpread]
        [Description("Sums the Direct Total and Sell Total of the specified lines")]
        public static void Function(
            DirectCostScheduleItemSpreadCalculationContext context,
            [Description("The lines to sum")] params LineReference[] references)
        {
            // Lines that have no entry in AllLineSpreadResultsById are dropped rather than counted
            // as zero.
            var lineResults = context.ParentContext.ItemsById.Values
                                   .Where(
                                        l => l.ItemType != CostScheduleItemType.RateOnly &&
                                             !l.IsEffectivelyExcluded &&
                                             LineReference.AnyContain(references, l.LineNumber) &&
                                             l.Id != context.CurrentLineDirectCalculationResult.Id && // Exclude current result from accumulated total
                                             (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas))
                                   .Select(l => new
                                                {
                                                    Item = l,
                                                    SpreadResult = context.ParentContext.AllLineSpreadResultsById.TryGetValue(l.Id, out var lineSpreadResult) ? lineSpreadResult : null
                                                })
                                   .ToArray()
                                   .WithoutNullElements(l => l.SpreadResult)
                                   .ToArray();
            
            context.SellTotal = lineResults.Sum(l => l.SpreadResult.SellTotal);
            context.SellTotalIncludingTax = lineResults.Sum(l => l.SpreadResult.SellTotalIncludingTax);
            context.TaxAmount = lineResults.Sum(l => l.SpreadResult.TaxAmount);
            // Each spread category is combined over the union of resource types found across the
            // summed lines.
            context.HiddenItemSpread = CombineTotalResourceTypeValues(lineResults.Select(l => l.SpreadResult.HiddenItemSpread.TotalValuePerResourceType).ToArray());
            context.OverheadSpread = CombineTotalResourceTypeValues(lineResults.Select(l => l.SpreadResult.OverheadSpread.TotalValuePerResourceType).ToArray());
            context.RiskAndOpportunitySpread = CombineTotalResourceTypeValues(lineResults.Select(l => l.SpreadResult.RiskAndOpportunitySpread.TotalValuePerResourceType).ToArray());
            context.PreMarginAdjustmentSpread = CombineTotalResourceTypeValues(lineResults.Select(l => l.SpreadResult.PreMarginAdjustmentSpread.TotalValuePerResourceType).ToArray());
            context.MarginSpread = CombineTotalResourceTypeValues(lineResults.Select(l => l.SpreadResult.MarginSpread.TotalValuePerResourceType).ToArray());
            context.PostMarginAdjustmentSpread = CombineTotalResourceTypeValues(lineResults.Select(l => l.SpreadResult.PostMarginAdjustmentSpread.TotalValuePerResourceType).ToArray());
            // For each resource type, the unit dictionaries of the lines are merged with
            // MergeDecimalLookups.
            context.UnitQuantitiesFromSpreadPerResourceType = CombineResourceTypeUnits(lineResults.Select(l => l.SpreadResult.UnitQuantitiesFromSpreadPerResourceType).ToArray());
            context.CarbonFactorQuantitiesFromSpreadPerResourceType = CombineResourceTypeCarbonFactors(lineResults.Select(l => l.SpreadResult.CarbonFactorQuantitiesFromSpreadPerResourceType).ToArray());

            // Markup is relative to the current line's own direct estimated total, so a zero total
            // leaves it null instead of dividing by zero.
            if (context.CurrentLineDirectCalculationResult.EstimatedTotal == 0)
            {
                context.EffectiveMarkup = null;
                return;
            }

            // For example, a sell total of 1200 over an estimate of 1000 gives (1200 - 1000) /
            // 1000 = 0.2.
            context.EffectiveMarkup = (context.SellTotal - context.CurrentLineDirectCalculationResult.EstimatedTotal) /
                                      context.CurrentLineDirectCalculationResult.EstimatedTotal;
        }

        /// <summary>
        /// Summing for direct line escalation. Referenced direct lines are looked up in
        /// ScheduleItemEscalatedValues by result id, and their cost estimate escalation values are
        /// added to the current line's escalation result. Nothing is cleared first, so the values
        /// add to whatever that result already holds.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [FunctionAvailableInDirectCostScheduleEscalation]
        [Description("Sums the Escalation Totals of the specified lines")]
        public static void Function(
            DirectCostScheduleItemEscalationCalculationContext context,
            [Description("The lines to sum")] params LineReference[] references)
        {
            // The filter compares Item.Id against the current result, while the escalation lookup
            // uses ItemResult.Id as the key.
            var lineEscalationResults = context.ParentContext.DirectItemReferencesById.Values.Where(
                                                   l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly &&
                                                        !l.ItemResult.IsEffectivelyExcluded &&
                                                        LineReference.AnyContain(references, l.Item.LineNumber) &&
                                                        l.Item.Id != context.CurrentLineDirectCalculationResult.Id && // Exclude current result from accumulated total
                                                        (l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas))
                                               .Select(
                                                    l => new
                                                         {
                                                             Item = l,
                                                             EscalationResult = context.ParentContext.ScheduleItemEscalatedValues.ContainsKey(l.ItemResult.Id) ? context.ParentContext.ScheduleItemEscalatedValues[l.ItemResult.Id] : null
                                                         })
                                               .ToArray();

            // Lines without escalated values are dropped. Both target collections below receive
            // the lines' CostEstimateResourceEscalationValues.
            var lineEscalationResultValues = lineEscalationResults.WithoutNullElements(e => e.EscalationResult)
                                                                  .ToArray()
                                                                  .Select(e => e.EscalationResult.CostEstimateResourceEscalationValues)
                                                                  .ToArray();
            
            context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues.AddValues(lineEscalationResultValues);
            context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues.AddValues(lineEscalationResultValues);
        }

        /// <summary>
        /// Same steps as the direct escalation overload, but it reads OverheadItemReferencesById
        /// and excludes the current overhead calculation result.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [FunctionAvailableInOverheadCostScheduleEscalation]
        [Description("Sums the Escalation Totals of the specified lines")]
        public static void Function(
            OverheadCostScheduleItemEscalationCalculationContext context,
            [Description("The lines to sum")] params LineReference[] references)
        {
            var lineEscalationResults = context.ParentContext.OverheadItemReferencesById.Values.Where(
                                                   l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly &&
                                                        !l.ItemResult.IsEffectivelyExcluded &&
                                                        LineReference.AnyContain(references, l.Item.LineNumber) &&
                                                        l.Item.Id != context.CurrentLineOverheadCalculationResult.Id && // Exclude current result from accumulated total
                                                        (l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas))
                                               .Select(
                                                    l => new
                                                         {
                                                             Item = l,
                                                             EscalationResult = context.ParentContext.ScheduleItemEscalatedValues.TryGetValue(l.ItemResult.Id, out var escalationResult) ? escalationResult : null
                                                         })
                                               .ToArray();

            // Lines without an escalated entry are skipped, and both target collections receive
            // the same cost estimate escalation values.
            var lineEscalationResultValues = lineEscalationResults.WithoutNullElements(e => e.EscalationResult)
                                                                  .ToArray()
                                                                  .Select(e => e.EscalationResult.CostEstimateResourceEscalationValues)
                                                                  .ToArray();
            
            context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues.AddValues(lineEscalationResultValues);
            context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues.AddValues(lineEscalationResultValues);
        }

        /// <summary>
        /// Builds the union of keys, and for each key sums the values only from the dictionaries
        /// that contain it. For example, {X:10, Y:5} and {X:3} give {X:13, Y:5}. An empty input
        /// gives an empty dictionary.
        /// </summary>
        private static IDictionary<ResourceType, decimal> CombineTotalResourceTypeValues(ICollection<IDictionary<ResourceType, decimal>> resourceTypeTotals)
        {
            return resourceTypeTotals.SelectMany(i => i.Keys).Distinct().ToDictionaryWithCapacity(k => k, v => resourceTypeTotals.Where(i => i.ContainsKey(v)).Sum(i => i[v]));
        }

        /// <summary>
        /// For each resource type found in any item, it merges the unit dictionaries of the items
        /// holding that type with MergeDecimalLookups. The cast fixes the value type that
        /// ToDictionaryWithCapacity infers from the lambda.
        /// </summary>
        public static IDictionary<ResourceType, IDictionary<string, decimal>> CombineResourceTypeUnits(ICollection<IDictionary<ResourceType, IDictionary<string, decimal>>> unitsPerResourceTypePerItem)
        {
            return unitsPerResourceTypePerItem.SelectMany(i => i.Keys).Distinct().ToDictionaryWithCapacity(k => k, v => (IDictionary<string, decimal>)unitsPerResourceTypePerItem.Where(i => i.ContainsKey(v)).Select(i => i[v]).ToArray().MergeDecimalLookups());
        }

        /// <summary>
        /// Same shape as CombineResourceTypeUnits, but the inner dictionaries are keyed by Guid.
        /// </summary>
        public static IDictionary<ResourceType, IDictionary<Guid, decimal>> CombineResourceTypeCarbonFactors(ICollection<IDictionary<ResourceType, IDictionary<Guid, decimal>>> carbonFactorPerResourceTypePerItem)
        {
            return carbonFactorPerResourceTypePerItem.SelectMany(i => i.Keys).Distinct().ToDictionaryWithCapacity(k => k, v => (IDictionary<Guid, decimal>)carbonFactorPerResourceTypePerItem.Where(i => i.ContainsKey(v)).Select(i => i[v]).ToArray().MergeDecimalLookups());
        }

        /// <summary>
        /// Summing for an overhead cost schedule line. It uses the same selection, anticipated and
        /// included sets, per-type totals, percentage difference and carbon steps as the direct
        /// cost schedule overload.
        /// </summary>
        [MutuallyExclusiveWithResource]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [FunctionAvailableInOverheadCostSchedule]
        [Description("Sums the Overhead Total of the specified lines")]
        public static void Function(
            OverheadCostScheduleItemCalculationContext context,
            [Description("The lines to sum")] params LineReference[] references)
        {
            var items = context.ParentContext.ItemsById.Values.ToArray();
            // Filtering rules match the direct overload: results must exist, RateOnly and the
            // current line are excluded, flagged formulas are skipped and the parent must be
            // included.
            var lineResults = context.ParentContext.ItemReferencesById.Values
                .WithoutNullElements(l => l.ItemResult)
                .Where(
                    l => l.ItemResult.ItemType != CostScheduleItemType.RateOnly &&
                         LineReference.AnyContain(references, l.Item.LineNumber) &&
                         l.Item.Id != context.CurrentLine.Id && // Exclude current result from accumulated total
                         (l.ItemResult.CompiledFormula == null || !l.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas) &&
                         ItemIsIncludedBasedOnParentItem(l.Item, items))
                .ToArray();

            // As in the direct overload, this checks the item's ExcludedFromProject flag rather
            // than the result's IsEffectivelyExcluded.
            var anticipatedLineResults = lineResults
                .Where(l => l.ItemResult.AnticipatedTotal.IsNotNullOrZero() && !l.Item.ExcludedFromProject)
                .ToArray();

            var includedLineResults = lineResults
                .Where(l => !l.ItemResult.IsEffectivelyExcluded)
                .ToArray();

            // Clear resource usage in preparation for sum
            context.CurrentLine.CostEstimateResourceUsage.Clear();
            // Each collection is cleared just before being refilled. The Select is passed
            // unmaterialised and is enumerated separately by each AddQuantities call.
            context.CurrentLine.CostEstimateResourceUsage.AddQuantities(includedLineResults.Select(r => r.ItemResult.CostEstimateResourceUsage));
            context.CurrentLine.ResourceUsage.Clear();
            context.CurrentLine.ResourceUsage.AddQuantities(includedLineResults.Select(r => r.ItemResult.CostEstimateResourceUsage));

            // A snapshot of the current line's resource types; the loop overwrites each entry with
            // the sum across included lines.
            var resourceTypes = context.CurrentLine.ResourceTypeTotals.Keys.ToArray();

            foreach (var resourceType in resourceTypes)
            {
                context.CurrentLine.ResourceTypeTotals[resourceType] = includedLineResults.Sum(
                    l => l.ItemResult.ResourceTypeCostEstimateTotals[resourceType]);
            }

            // Estimated and anticipated totals come from different sets, as in the direct
            // overload.
            context.EstimatedTotal = includedLineResults.Sum(r => r.ItemResult.CostEstimateEstimatedTotal);
            context.AnticipatedTotal = anticipatedLineResults.Sum(r => r.ItemResult.ItemAnticipatedTotal);

            // Only lines with an anticipated total and a nonzero estimate contribute to the
            // comparison factor.
            var comparisonFactor = anticipatedLineResults.Where(l => l.ItemResult.CostEstimateEstimatedTotal.IsNotNullOrZero()).ToArray().Sum(l => l.ItemResult.CostEstimateEstimatedTotal);

            // Null or zero on either side leaves the percentage difference null, which avoids a
            // division by zero.
            if (!comparisonFactor.IsNullOrZero() && !context.AnticipatedTotal.IsNullOrZero())
            {
                context.AnticipatedPercentageDifference = (comparisonFactor - context.AnticipatedTotal) / context.AnticipatedTotal;
            }
            else
            {
                context.AnticipatedPercentageDifference = null;
            }

            // Computed after the usage collections are rebuilt, so carbon usage reflects the new
            // sum.
            context.CurrentLine.CarbonFactorUsage = RelativeSumFunction.CarbonFactorCalculator.CalculateItemUsage(context.CurrentLine.CostEstimateResourceUsage, context.ParentContext.CalculatedResourcesById);
            context.CurrentLine.CombinedCarbonFactorUsage = RelativeSumFunction.CarbonFactorCalculator.CalculateItemUsage(context.CurrentLine.ResourceUsage, context.ParentContext.CalculatedResourcesById);
        }
    }
}
