/*
 * Computes a rate of resource usage for a unit: the total of the referenced lines' UnitQuantities
 * whose unit key matches a case-sensitive wildcard pattern, divided by the given quantity. Unlike
 * the resource-name rate, it matches the unit keys directly, with no lookup of resource ids. After
 * matching, WildcardMatch.RaiseProjectMessageIfRequired is given the matcher, the pattern and the
 * context. The result is null for a null or zero quantity, or when no unit matches.
 */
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
    public static class RtResUnitFunction
    {
        [FunctionOutput(FunctionOutputs.Quantity)]
        [FunctionAvailableInCostEstimate]
        [Description("Calculates a Rate of Resource Usage for a specific Resource Unit")]
        public static decimal? Function(CostEstimateLineCalculationContext context,
            [Description("Lines to reference")] LineReference[] references,
            [Description("Referenced resource unit, (with or without a wild card of *), in double inverted commas")] StringConstantReference unit,
            [Description("Quantity to determine rate")] decimal? quantity)
        {
            // The highest End among the references may equal the current line but not exceed it.
            if (references.Max(r => r.End) > context.LineNumber)
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);

            // A zero quantity returns null here, so the division below never divides by zero.
            if (quantity.IsNullOrZero()) return null;

            var lines = SummationHelper.GetLines(context, references);
            var resourceQuantities = GetResourceQuantities(context, lines, unit.StringConstant).ToArray();
            if (resourceQuantities.Any())
            {
                // For example, matched unit totals of 30 and 15 with a quantity of 9 give (30 +
                // 15) / 9 = 5.
                var totalResourceQuantity = resourceQuantities.Sum(rq => rq.Value);

                return quantity is null ? (decimal?)null : totalResourceQuantity / quantity;

            }

            return null;
        }

        /// <summary>
        /// Returns every UnitQuantities entry on the given lines whose unit key matches the
        /// pattern. Entries from separate lines stay separate.
        /// </summary>
        static IEnumerable<KeyValuePair<string, decimal>> GetResourceQuantities(
            ICostEstimateLineCalculationContext context,
            IEnumerable<ICostEstimateLineCalculationResult> lines,
            string unitStringConstant)
        {
            // This is the project-message variant of the case-sensitive matcher, and it is passed
            // again to RaiseProjectMessageIfRequired below.
            var matcher = WildcardMatch.CreateCaseSensitiveProjectMessageMatcher(unitStringConstant);

            // ToArray runs the match over every unit key before RaiseProjectMessageIfRequired is
            // called with the same matcher. A lazy query would put off the matching until after
            // that call.
            var values = lines.SelectMany(line => line.ResourceUsage.UnitQuantities)
                .Where(resourceQuantity => matcher.IsMatch(resourceQuantity.Key)).ToArray();

            WildcardMatch.RaiseProjectMessageIfRequired(matcher, unitStringConstant, context);

            return values;

        }
    }
}
