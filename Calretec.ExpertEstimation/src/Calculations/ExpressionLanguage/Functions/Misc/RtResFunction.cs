/*
 * Computes a rate of resource usage: the total quantity of matching resources on the referenced
 * lines, divided by the given quantity. The resource name pattern is matched case-sensitively,
 * with * as a wildcard, against the names in ParentContext.CalculatedResourcesById. The ids that
 * match are then used to filter each referenced line's ResourceUsage.ResourceQuantities. The
 * result is null when the quantity is null or zero, or when no resource quantity matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Misc
{
    public static class RtResFunction
    {
        [FunctionOutput(FunctionOutputs.Quantity)]
        [FunctionAvailableInCostEstimate]
        [Description("Calculates a Rate of Resource Usage for a specific Resource Name or Resource Name with a wild card")]
        public static decimal? Function(CostEstimateLineCalculationContext context,
            [Description("Lines to reference")] LineReference[] references,
            [Description("Referenced Resource Name (with or without a wild card of *), in double inverted commas")] StringConstantReference resource,
            [Description("Quantity to determine rate")] decimal? quantity)
        {
            // Only the highest End among the references is checked. An End equal to the current
            // line is allowed, so the current line may be included.
            if (references.Max(r => r.End) > context.LineNumber)
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);

            // Returning null on zero keeps the division below from dividing by zero.
            if (quantity.IsNullOrZero()) return null;

            var lines = SummationHelper.GetLines(context, references);
            // ToArray evaluates the lazy filter once, so Any and Sum work over the same results.
            var resourceQuantities = GetResourceQuantities(context, lines, resource.StringConstant).ToArray();
            if (resourceQuantities.Any())
            {
                // For example, matched quantities of 12 and 8 with a quantity of 5 give (12 + 8) /
                // 5 = 4.
                var totalResourceQuantity = resourceQuantities.Sum(rq => rq.Value);

                return quantity is null ? (decimal?)null : totalResourceQuantity / quantity;

            }

            return null;
        }

        /// <summary>
        /// Returns every ResourceQuantities entry on the given lines whose resource id belongs to a
        /// calculated resource with a matching name.
        /// </summary>
        static IEnumerable<KeyValuePair<Guid, decimal>> GetResourceQuantities(
            ICostEstimateLineCalculationContext context,
            IEnumerable<ICostEstimateLineCalculationResult> lines,
            string resourceStringConstant)
        {
            // The match is case-sensitive, so a pattern differing from a resource name only in
            // letter case does not match it.
            var matcher = WildcardMatch.CreateCaseSensitiveMatcher(resourceStringConstant);

            // The ids are collected into an array first, so the name matcher runs once per
            // calculated resource rather than once per line entry.
            var matchedResourceIds = context.ParentContext.CalculatedResourcesById.Values
                .Where(cr => matcher.IsMatch(cr.Name))
                .Select(cr => cr.Id)
                .ToArray();

            // A matching resource used on several lines contributes one entry per line, and all of
            // them are summed. The query is lazy until the caller enumerates it.
            var values = lines.SelectMany(line => line.ResourceUsage.ResourceQuantities)
                .Where(resourceQuantity => matchedResourceIds.Contains(resourceQuantity.Key));

            return values;
        }
    }
}
