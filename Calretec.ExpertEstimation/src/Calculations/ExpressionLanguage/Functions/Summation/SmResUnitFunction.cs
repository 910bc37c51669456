/*
 * Sums the quantities recorded against resource units on the referenced cost-estimate lines,
 * keeping only units whose key matches a case-sensitive pattern with an optional * wildcard.
 * Unlike the resource-name variant, it matches unit keys directly with no lookup in the parent
 * context, and empty input simply yields 0.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Properties;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class SmResUnitFunction
    {
        [FunctionOutput(FunctionOutputs.Quantity)]
        [FunctionAvailableInCostEstimate]
        [Description("Calculates the total resource usage for a specific resource unit")]
        public static decimal? Function(CostEstimateLineCalculationContext context, 
            [Description("Lines to reference")] LineReference[] references,
            [Description("Referenced resource unit, (with or without a wild card of *), in double inverted commas")] StringConstantReference unit)
        {
            // Same forward-reference rule: no reference may end beyond the current line.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }
            // Left lazy, because the lines are enumerated only once, inside the Sum below.
            var lines = SummationHelper.GetLines(context, references);

            return GetTotalResourceUsage(context, lines, unit.StringConstant);
        }

        private static decimal GetTotalResourceUsage(ICostEstimateLineCalculationContext context,
            IEnumerable<ICostEstimateLineCalculationResult> lines, 
            string unitStringConstant)
        {
            IMatcher matcher = WildcardMatch.CreateCaseSensitiveProjectMessageMatcher(unitStringConstant);

            // Matching unit entries are summed per line and those sums are then added. On one line
            // with units m2 = 4 and m3 = 2, the pattern "m*" makes that line contribute 6.
            var result = lines.Sum(l => l.ResourceUsage.UnitQuantities.Where(q => matcher.IsMatch(q.Key)).Sum(u => u.Value));

            // Runs after the matcher has been applied to every unit key.
            WildcardMatch.RaiseProjectMessageIfRequired(matcher,unitStringConstant,context);
            
            return result;
        }
    }
}
