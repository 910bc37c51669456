/*
 * Sums the direct cost usage quantities of every resource whose name matches a pattern, for
 * formulas in an overhead schedule item cost estimate. Function checks the context and the
 * pattern, then builds a name-to-id lookup from the calculated resources. The private helper
 * matches each name against the pattern and adds up the quantities found by id. A project message
 * may then be raised for the pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class GetDirectCostResUseFunction
    {
        [FunctionAvailableInCostEstimate]
        [AvailableOnlyInOverheadScheduleItemCostEstimate]
        [Description("Returns the total usage of the nominated resource from the Direct Cost Schedule")]
        public static decimal Function(CostEstimateLineCalculationContext context, [Description("The resource to include, (with or without a wild card of *), in double inverted commas")] StringConstantReference resource)
        {
            // A parent context of any other kind is a ParserException, which is separate from the
            // CalculationException used for a blank resource below.
            if (!(context.ParentContext is IOverheadScheduleCostEstimateCalculationContext overheadScheduleContext))
            {
                throw new ParserException("The GetDirectCostResUse function is not available in this context");
            }

            if (resource.StringConstant.IsNullOrWhiteSpace())
            {
                throw new CalculationException("Resource is required");
            }

            // With no calculated resources the result is 0, and the helper is never reached, so no
            // project message is raised.
            if (!overheadScheduleContext.CalculatedResourcesById.Any())
            {
                return 0;
            }

            // Quantities are keyed by resource id while the pattern matches names, so this lookup
            // lets the helper go from name to id to quantity.
            var resourceIdsByName = overheadScheduleContext.CalculatedResourcesById.Values.ToDictionaryWithCapacity(
                r => r.Name,
                r => r.Id);

            return GetDirectCostResourceUsageQuantities(context, resourceIdsByName, resource.StringConstant, overheadScheduleContext.DirectCostResourceQuantities);
        }

        private static decimal GetDirectCostResourceUsageQuantities(ICostEstimateLineCalculationContext context, IDictionary<string, Guid> resourceIdsByName, string resourceStringConstant, IDictionary<Guid, decimal> directCostResourceQuantities)
        {
            // Example: with pattern "Con*", if "Concrete" has quantity 12 and "Conduit" has no
            // entry in the quantities, the total is 12, because names without a quantity are
            // filtered out rather than counted as zero.
            var resourceMatcher = WildcardMatch.CreateCaseSensitiveProjectMessageMatcher(resourceStringConstant);
            var usageTotalForMatchingResources = resourceIdsByName.Keys.Where(key => resourceMatcher.IsMatch(key) && directCostResourceQuantities.ContainsKey(resourceIdsByName[key])).Sum(key => directCostResourceQuantities[resourceIdsByName[key]]);

            // This runs after Sum has enumerated the query, so every name has already been tested
            // against this matcher when it is handed over with the pattern and context.
            WildcardMatch.RaiseProjectMessageIfRequired(resourceMatcher, resourceStringConstant, context);

            return usageTotalForMatchingResources;
        }
    }
}
