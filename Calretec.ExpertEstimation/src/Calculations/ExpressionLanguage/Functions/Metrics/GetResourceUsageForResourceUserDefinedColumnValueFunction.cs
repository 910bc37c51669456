/*
 * Builds a resource usage limited to resources whose value in a chosen user defined column matches
 * a wildcard pattern. The column reference text is first resolved to a column id, and the
 * calculation fails if it is unknown. Resource models are then tested on their value for that
 * column, and the matching ids select the calculated summaries from ResourceResults. Each source
 * usage is cut down to the quantities of those resources, emptied entries are dropped, and the
 * result is stored in the line's resource usage cache to obtain the returned reference.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRURUDC")]
    [FunctionAlias("GetResUsageForResourceUDCVal")]
    public static class GetResourceUsageForResourceUserDefinedColumnValueFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description(
            "Returns the Resource Usage for Resource with the nominated value in the specified User " +
            "Defined Column based on either the Project or provided Resource Usage source.")]
        public static ResourceUsageReference Function(
            MetricCalculationSheetLineCalculationContext context,
            [Description("The Resource User Defined Column Reference")]
            StringConstantReference userDefinedColumnReference,
            [Description("The User Defined Column value (with or without a wild card of *), in double inverted commas")]
            StringConstantReference columnValue,
            [Description("The Resource Usage source (optional)")]
            ResourceUsageReference resourceUsageReference = null)
        {
            // Match resources
            var resources = MatchResources(context, userDefinedColumnReference, columnValue);

            // Get resource usages
            var sourceResourceUsages = GetResourceUsageForPattern.UsagesToReference(context, resourceUsageReference);

            return context.ResourceUsageCache.Set(CalculateResourceUsages(sourceResourceUsages, resources));
        }

        private static Dictionary<Guid, IResourceCalculationResultSummary> MatchResources(
            MetricCalculationSheetLineCalculationContext context,
            StringConstantReference userDefinedColumnReference,
            StringConstantReference pattern)
        {
            var matchingResourceIds = MatchingResourceIds(context, userDefinedColumnReference, pattern);
            
            // Only summaries whose key is among the matched ids are kept; the Guid keys are
            // compared with the nullable ids produced by MatchingResourceIds.
            return context.ParentContext.ResourceResults
                .Where(resultKvp => matchingResourceIds.Contains(resultKvp.Key))
                .ToDictionary(resultKvp => resultKvp.Key, resultKvp => resultKvp.Value);
        }

        private static IEnumerable<Guid?> MatchingResourceIds(
            MetricCalculationSheetLineCalculationContext context,
            StringConstantReference userDefinedColumnReference,
            StringConstantReference pattern)
        {
            var userDefinedColumnId = UserDefinedColumnIdForReference(context, userDefinedColumnReference);
            // A column reference that could not be resolved becomes an error naming the reference
            // text, so a misspelt reference fails the calculation instead of matching nothing.
            if(userDefinedColumnId == Guid.Empty)
            {
                throw new CalculationException(
                    $"User defined column with reference {userDefinedColumnReference.StringConstant} not found");
            }

            var matcher = WildcardMatch.CreateCaseInsensitiveMatcher(pattern.StringConstant);

            return context.ParentContext.Resources.Values
                .SelectWhere(resource =>
                {
                    // When the resource has no entry for the column, TryGetValue leaves value at
                    // its default of null, so a missing value and a null value both count as
                    // non-matching.
                    resource.UserColumnValues.TryGetValue(userDefinedColumnId, out var value);
                    if(value == null || !matcher.IsMatch(value))
                    {
                        return null;
                    }
                    // The id is returned as a nullable Guid so that null can stand for no match
                    // within the same selector.
                    return (Guid?) resource.Id;
                })
                .ToArray();
        }

        private static Guid UserDefinedColumnIdForReference(
            MetricCalculationSheetLineCalculationContext context,
            StringConstantReference userDefinedColumnReference)
        {
            var reference = userDefinedColumnReference.StringConstant;
            // Inverts the id-to-reference map; the lookup on the reference text is an calvetro
            // dictionary match, unlike the wildcard value match.
            var columnsByReference = context.ParentContext.UserDefinedResourceColumnsById
                .ToDictionaryWithCapacity(i => i.Value, i => i.Key);

            // An unknown reference is reported with the Guid.Empty sentinel, which
            // MatchingResourceIds turns into a CalculationException.
            if(!columnsByReference.ContainsKey(reference))
            {
                return Guid.Empty;
            }

            return columnsByReference[reference];
        }

        private static Dictionary<Guid, ResourceUsage> CalculateResourceUsages(
            Dictionary<Guid, ResourceUsage> sourceResourceUsages,
            Dictionary<Guid, IResourceCalculationResultSummary> matchedResources
        )
        {
            return sourceResourceUsages
                .SelectWhere(
                    resourceUsage => resourceUsage.Key,
                    resourceUsage => CalculateResourceUsage(matchedResources, resourceUsage.Value)
                );
        }

        private static ResourceUsage CalculateResourceUsage(
            Dictionary<Guid, IResourceCalculationResultSummary> matchedResources,
            ResourceUsage resourceUsage
        )
        {
            // As in the supplier function, a source entry keeps only the quantities for matched
            // resources and disappears entirely when none remain; for example, quantities {A: 3,
            // C: 1} with only C matched leave a single part for C with quantity 1.
            var results = resourceUsage.ResourceQuantities
                .SelectWhere(quantity => ResourceUsageFor(matchedResources, quantity.Key, quantity.Value));

            if (!results.Any()) return null;

            return new ResourceUsage(results.Values);
        }

        private static ResourceUsage ResourceUsageFor(Dictionary<Guid, IResourceCalculationResultSummary> matchedResources, Guid key, decimal quantity)
        {
            if (!matchedResources.ContainsKey(key)) return null;
            // Unlike the supplier variant, the part is created empty and filled through
            // AddQuantity with the matched summary and the source quantity.
            var resourceUsage = new ResourceUsage();
            resourceUsage.AddQuantity(matchedResources[key], quantity);
            return resourceUsage;
        }
    }
}
