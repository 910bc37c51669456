/*
 * Exposed under the alias sm%, it returns a percentage of the summed Totals of the referenced
 * cost-estimate lines as the current line's quantity. It filters lines the same way as the
 * cost-estimate SumFunction but writes nothing to the context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Properties;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    [FunctionAlias("sm%")]
    public static class SumPercentFunction
    {
        [FunctionAvailableInCostEstimate]
        [Description("Calculates a percentage of the totals of the specified lines and puts the result into the Quantity field")]
        public static decimal? Function(CostEstimateLineCalculationContext context, 
            [Description("The line numbers to sum")] LineReference[] references, 
            [Description("The percentage of the sum")] decimal? percentage)
        {
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // The percentage is a whole-number percent, and a null percentage counts as 0, making
            // the result 0.
            var percentageDivisor = (percentage ?? 0) / 100m;
            var result = references.SelectMany(v => context.ParentContext.Results
                .Where(l =>
                    l.LineNumber >= v.Start && l.LineNumber <= v.End &&
                    l.LineNumber != context.LineNumber && !l.IsExcluded && (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas)))
                .Distinct()
                .ToArray()
                .Sum(l => l.Total);

            // Lines totalling 2000 with a percentage of 15 give 2000 × 0.15 = 300.
            return result * percentageDivisor;
        }
    }
}
