/*
 * Implements GetRUC, a resource-usage function. It finds the codes in a code set that match a
 * pattern and turns their per-schedule-item usage into a new result. Codes that share a schedule
 * item have their usages merged. Each resource quantity is then scaled against the project's
 * default usage and the chosen source usage for that item, and resources are resolved through the
 * parent context's resource results. The returned reference points to the new map in
 * ResourceUsageCache, so later resource-usage functions can take it as their source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRUC")]
    public static class GetResourceUsageForCodeFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description("Returns the sum of resource usage values for matching codes in the specified Code Set. If a parent code and child codes of that parent are matched, only include the parent code (which will include all the children). Optional ResourceUsage and ResourceType parameters filter the output.")]
        public static ResourceUsageReference Function(MetricCalculationSheetLineCalculationContext calculationContext,
            [Description("The Code Set Reference (or Name if Reference is empty)")] StringConstantReference codeSetReference,
            [Description("The Code Reference (or Full Path Name if Reference is empty), supports wildcards (*)")] StringConstantReference codeReference,
            [Description("The Resource Usage source (optional)")] ResourceUsageReference resourceUsageReference = null)
        {
            // The codes returned here are the only ones whose usages are collected below.
            var codes = GetCodeHelper.GetTopLevelMatches(calculationContext, codeSetReference, codeReference);

            var resourceUsages = CalculateResourceUsageValue(calculationContext, codes, resourceUsageReference);

            // Stores the map in the line's cache and hands back a reference to it, not the map
            // itself.
            return calculationContext.ResourceUsageCache.Set(resourceUsages);
        }

        /// <summary>
        /// Builds a map from schedule item id to a new ResourceUsage that holds each matched
        /// resource's proportional quantity. A schedule item is skipped if it is missing from
        /// either the source usage or the project default usage. A resource is skipped if it is
        /// missing from the source item or from ResourceResults.
        /// </summary>
        private static Dictionary<Guid, ResourceUsage> CalculateResourceUsageValue(
            MetricCalculationSheetLineCalculationContext calculationContext, IReadOnlyList<CodeDto> codes,
            ResourceUsageReference resourceUsageReference)
        {
            // A null reference selects the project default usage, so in that case the source and
            // default maps are the same.
            var matchingResourceUsage = GetResourceUsageForPattern.UsagesToReference(calculationContext, resourceUsageReference);

            var defaultResourceUsageMap = calculationContext.ParentContext.ResourceUsagePerScheduleItem;
            var matchResourceUsageMap = new Dictionary<Guid, ResourceUsage>();
            // Flattens every code's per-item usage and drops entries with no resource quantities.
            // It then groups by schedule item so that codes sharing an item are merged into one
            // usage before scaling.
            foreach (var scheduleResourceUsage in codes.SelectMany(code =>
                code.ResourceUsagePerScheduleItem.Select(ru =>
                        new {Code = code, ScheduleItemId = ru.Key, ResourceUsage = ru.Value})
                    .Where(anon => anon.ResourceUsage.ResourceQuantities.Any()))
                .GroupBy(anon => anon.ScheduleItemId)
                .Select(group => new
                {
                    ScheduleItemId = group.Key,
                    ResourceUsage = MergeResourceUsageDtos(group.Select(gr => gr.ResourceUsage).ToList())
                }))
            {
                // Both lookups must succeed: the source supplies the current quantity and the
                // default supplies the original quantity used as the scaling base.
                if (!matchingResourceUsage.TryGetValue(
                    scheduleResourceUsage.ScheduleItemId, out var scheduleItemResourceUsage) ||
                    !defaultResourceUsageMap.TryGetValue(
                        scheduleResourceUsage.ScheduleItemId, out var defaultScheduleItemResourceUsage))
                {
                    continue;
                }

                // Get ResourceUsage for the ScheduleItem. Then apply any Resource filters by...
                // Create an array of ResourceIds and calculated proportional values for matching codes.
                // Where they match the current ResourceUsage and have a non-zero quantity.
                var matchedResourcesWithCalculatedQuantity = scheduleResourceUsage.ResourceUsage
                    .ResourceQuantities
                    .Where(rq => scheduleItemResourceUsage.ResourceQuantities.ContainsKey(rq.Key))
                    .Select(rq => new
                    {
                        ResourceId = rq.Key,
                        ProportionalQuantity = CalculateProportion(
                            defaultScheduleItemResourceUsage.ResourceQuantities[rq.Key],
                            rq.Value,
                            scheduleItemResourceUsage.ResourceQuantities[rq.Key])
                    })
                    .ToArray();

                // Quantities are added to a fresh usage rather than to the source objects, so the
                // cached and default maps stay as they were.
                var newResourceUsage = new ResourceUsage();
                foreach (var arg in matchedResourcesWithCalculatedQuantity)
                {
                    // A resource the parent context has no result for cannot be added and is left
                    // out of this item's usage.
                    if (!calculationContext.ParentContext.ResourceResults.
                        TryGetValue(arg.ResourceId, out var rr))
                    {
                        continue;
                    }

                    newResourceUsage.AddQuantity(rr, arg.ProportionalQuantity, false);
                }

                // After grouping, each schedule item appears once, so this assignment never
                // overwrites an earlier item.
                matchResourceUsageMap[scheduleResourceUsage.ScheduleItemId] = newResourceUsage;
            }

            return matchResourceUsageMap;
        }
        /// <summary>
        /// Scales a code's share of a resource by the change from the original quantity to the
        /// current one. Algebraically this is codeUsage * current / original. For example, original
        /// 10, code 4 and current 5 give (4/10) * (5/10) * 10 = 2.
        /// </summary>
        private static decimal CalculateProportion(decimal originalScheduleItemUsage, decimal codeUsage, decimal currentScheduleItemUsage)
        {
            //For resource usage or resource quantity zero, the proportion is zero by definition
            if (originalScheduleItemUsage.IsApproxZero())
            {
                // Returning early also keeps the divisions by the original quantity below from
                // running on a zero divisor.
                return decimal.Zero;
            }

            return (codeUsage / originalScheduleItemUsage) * (currentScheduleItemUsage / originalScheduleItemUsage) * originalScheduleItemUsage;
        }

        /// <summary>
        /// Combines the usages of all codes touching one schedule item into a single new DTO,
        /// merging resource quantities per resource key and unit quantities per unit key.
        /// </summary>
        private static ResourceUsageDto MergeResourceUsageDtos(IReadOnlyCollection<ResourceUsageDto> resourceUsageDto)
        {
            var newResourceUsage = new ResourceUsageDto();
            foreach (var r in resourceUsageDto)
            {
                //All code resource usages should be multiplied by a factor of 1
                newResourceUsage.ResourceQuantities.MergeDecimalLookups(r.ResourceQuantities, decimal.One);

                //All code unit usages should be multiplied by a factor of 1
                newResourceUsage.UnitQuantities.MergeDecimalLookups(r.UnitQuantities, decimal.One);
            }
            return newResourceUsage;
        }
    }
}
