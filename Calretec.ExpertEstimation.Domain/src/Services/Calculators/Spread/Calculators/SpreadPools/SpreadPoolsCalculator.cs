/*
 * Prepares shared figures for spreading hidden direct and overhead costs, then runs the spread
 * pool generation strategies that match the configured sell rate mode. GenerateSpreadPools first
 * asks the total allocated resource usage calculator for the allocated hidden item and overhead
 * usages. It turns those into per-resource-type direct and sell-rate-margin totals through a
 * ResourceUsageCalculator, and gathers the usages and escalation totals of top-level hidden direct
 * and overhead items. All of these go into one SpreadPoolGenerationContext. It then selects the
 * strategies whose SellRateMode equals the setting, throws when there are none, and calls Generate
 * on each with the same two contexts.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPoolStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.TotalAllocatedResourceUsage;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public class SpreadPoolsCalculator : ISpreadPoolsCalculator
    {
        /// <summary>
        /// Every registered strategy is held here, but only those whose SellRateMode matches the
        /// current setting run in a given pass, and several may run for one mode.
        /// </summary>
        private readonly IEnumerable<ISpreadPoolGenerationStrategy> _spreadPoolGenerationStrategies;
        private readonly ITotalAllocatedResourceUsageCalculator _totalAllocatedResourceUsageCalculator;

        public SpreadPoolsCalculator(
            IEnumerable<ISpreadPoolGenerationStrategy> spreadPoolGenerationStrategies,
            ITotalAllocatedResourceUsageCalculator totalAllocatedResourceUsageCalculator
        )
        {
            _spreadPoolGenerationStrategies = spreadPoolGenerationStrategies;
            _totalAllocatedResourceUsageCalculator = totalAllocatedResourceUsageCalculator;
        }

        /// <summary>
        /// Returns nothing; all output comes from the strategies' Generate calls, which receive the
        /// input context and the precomputed generation context.
        /// </summary>
        public void GenerateSpreadPools(ISpreadCalculatorContext context)
        {
            // One calculator serves every total below, so all the figures derive from the same
            // base resource calculation results.
            var resourceUsageCalc = new ResourceUsageCalculator(context.BaseResourceCalculationResults);
            // The two calls differ only in their selectors: which item collection to take from the
            // context and which item flag marks a receiver of that kind of spread.
            var totalAllocatedHiddenItemResourceUsage = _totalAllocatedResourceUsageCalculator
                .CalculateTotalAllocatedResourceUsage(
                    context,
                    i => i.HiddenDirectCostScheduleItemsById.Values,
                    i => i.ReceivesHiddenItemSpread
                );
            var totalAllocatedOverheadResourceUsage = _totalAllocatedResourceUsageCalculator
                .CalculateTotalAllocatedResourceUsage(
                    context,
                    i => i.OverheadCostScheduleItemsById.Values,
                    i => i.ReceivesOverheadSpread
                );
            // Only overhead items with a non-null, non-zero allocated percentage that also
            // contribute are counted. Each item's escalation per resource type is scaled by that
            // percentage, so an escalation of 200 at a percentage of 0.5 gives 100, and the
            // per-item dictionaries are then combined by resource type. When escalation is not
            // factored into spreading, the result is an empty dictionary.
            var allocatedOverheadItemEscalation = !context.IsEscalationFactoredInSpreading
                ? new Dictionary<ResourceType, decimal?>()
                : context.OverheadCostScheduleItemsById.Values
                    .Where(oh => oh.TotalPercentageAllocated.IsNotNullOrZero() && oh.IsContributingItem)
                    .Select(oh => oh.EscalationResourceTypeTotals.ToDictionaryWithCapacity(
                            resType => resType.Key,
                            resTypeValue => resTypeValue.Value * oh.TotalPercentageAllocated
                        )
                    )
                    .CombineResourceTypeTotalCollections();
            // Direct totals and sell-rate margin totals are computed for both allocated usages,
            // and the margin totals depend on the configured sell rate type.
            var allocatedHiddenItemTotalPerResourceType = 
                resourceUsageCalc.GetBaseResourceTypeDirectTotals(totalAllocatedHiddenItemResourceUsage);
            var allocatedHiddenItemTotalResourceSellRateMarginPerResourceType =
                resourceUsageCalc.GetBaseResourceTypeMarginTotalsWithSellRates(
                    totalAllocatedHiddenItemResourceUsage, 
                    context.SpreadCalculatorSettings.CalculateResourceSellRateType
                );
            var allocatedOverheadTotalPerResourceType =
                resourceUsageCalc.GetBaseResourceTypeDirectTotals(totalAllocatedOverheadResourceUsage);
            var allocatedOverheadTotalResourceSellRateMarginPerResourceType =
                resourceUsageCalc.GetBaseResourceTypeMarginTotalsWithSellRates(
                    totalAllocatedOverheadResourceUsage,
                    context.SpreadCalculatorSettings.CalculateResourceSellRateType
                );
            // Top-level means the item has no effective parent, that is, EffectiveParentId is
            // Guid.Empty. Overhead items must also contribute and must not be excluded from the
            // project. The keys go into a set for the lookup below.
            var validTopLevelOverheadItems = context.OverheadCostScheduleItemsById
                .Where(i =>
                    i.Value.EffectiveParentId == Guid.Empty && 
                    i.Value.IsContributingItem &&
                    i.Value.ExcludedFromProject == false
                )
                .Select(i => i.Key)
                .ToHashSet();
            // Walks the dictionary again, keeps the items whose key is in the set, and packs their
            // resource usages into one ResourceUsage.
            var overheadItemResourceUsage = new ResourceUsage(
                context.OverheadCostScheduleItemsById
                    .Where(i => validTopLevelOverheadItems.Contains(i.Key))
                    .Select(i => i.Value.ResourceUsage)
                    .ToArray()
            );
            // Hidden direct items use the same top-level and contributing tests but check
            // IsEffectivelyExcluded instead of ExcludedFromProject. The filtered array feeds the
            // usage and all three escalation totals.
            var hiddenDirectItemsById = context.HiddenDirectCostScheduleItemsById
                .Where(h =>
                    h.Value.EffectiveParentId == Guid.Empty && 
                    h.Value.IsContributingItem && 
                    h.Value.IsEffectivelyExcluded == false
                )
                .ToArray();
            var hiddenDirectItemResourceUsage = new ResourceUsage(
                hiddenDirectItemsById.Select(r => r.Value.ResourceUsage).ToArray()
            );
            // Each escalation total is empty, never null, when escalation is not factored into
            // spreading; otherwise the items' totals of that kind are combined per resource type.
            var hiddenDirectTotalEscalation = !context.IsEscalationFactoredInSpreading
                ? new Dictionary<ResourceType, decimal?>()
                : hiddenDirectItemsById.Select(r => r.Value.EscalationResourceTypeTotals)
                    .CombineResourceTypeTotalCollections();
            var hiddenDirectTotalEscalationFromResourcesWithoutSellRates =
                !context.IsEscalationFactoredInSpreading
                    ? new Dictionary<ResourceType, decimal?>()
                    : hiddenDirectItemsById.Select(r => r.Value.EscalationResourceTypeTotalsWithoutSellRates)
                        .CombineResourceTypeTotalCollections();
            var hiddenDirectTotalEscalationFromResourcesWithSellRates =
                !context.IsEscalationFactoredInSpreading
                    ? new Dictionary<ResourceType, decimal?>()
                    : hiddenDirectItemsById.Select(r => r.Value.EscalationResourceTypeTotalsWithSellRates)
                        .CombineResourceTypeTotalCollections();
            // Splits the hidden direct base totals into the part from resources without sell rates
            // and the part from resources with sell rates, both depending on the configured sell
            // rate type; the combined total follows.
            var hiddenDirectTotalFromResourcesWithoutSellRates = resourceUsageCalc
                .GetBaseResourceTypeDirectTotalsWithoutSellRates(
                    hiddenDirectItemResourceUsage,
                    context.SpreadCalculatorSettings.CalculateResourceSellRateType
                );
            var hiddenDirectTotalFromResourcesWithSellRates = resourceUsageCalc
                .GetBaseResourceTypeDirectTotalsWithSellRates(
                    hiddenDirectItemResourceUsage,
                    context.SpreadCalculatorSettings.CalculateResourceSellRateType
                );
            var hiddenDirectTotal = 
                resourceUsageCalc.GetBaseResourceTypeDirectTotals(hiddenDirectItemResourceUsage);

            // Strategies are matched by their SellRateMode against the configured sell rate type,
            // and an empty match stops the run with an ExpertEstimationException naming the
            // setting's description.
            var spreadPoolGenerationStrategies = _spreadPoolGenerationStrategies
                .Where(s => s.SellRateMode == context.SpreadCalculatorSettings.CalculateResourceSellRateType)
                .ToArray();
            if (spreadPoolGenerationStrategies.None())
            {
                throw new ExpertEstimationException(
                    $"No Spread Pool Generation Strategies for where " +
                    $"{context.SpreadCalculatorSettings.CalculateResourceSellRateType.ToDescription()}."
                );
            }

            // Built once after every total is ready. The argument order must match the
            // constructor's parameter order, because many parameters share the type
            // IDictionary<ResourceType, decimal?> and a swap would still compile.
            var generationContext = new SpreadPoolGenerationContext(
                resourceUsageCalc,
                totalAllocatedHiddenItemResourceUsage,
                totalAllocatedOverheadResourceUsage,
                allocatedHiddenItemTotalPerResourceType,
                allocatedHiddenItemTotalResourceSellRateMarginPerResourceType,
                allocatedOverheadTotalPerResourceType,
                allocatedOverheadTotalResourceSellRateMarginPerResourceType,
                overheadItemResourceUsage,
                allocatedOverheadItemEscalation,
                hiddenDirectItemResourceUsage,
                hiddenDirectTotalFromResourcesWithoutSellRates,
                hiddenDirectTotalFromResourcesWithSellRates,
                hiddenDirectTotal,
                hiddenDirectTotalEscalation,
                hiddenDirectTotalEscalationFromResourcesWithoutSellRates,
                hiddenDirectTotalEscalationFromResourcesWithSellRates
            );
            // Runs each matching strategy in the order the injected sequence yields them, and each
            // one gets the same context and generation context.
            spreadPoolGenerationStrategies.ForEach(s => s.Generate(context, generationContext));
        }
    }
}
