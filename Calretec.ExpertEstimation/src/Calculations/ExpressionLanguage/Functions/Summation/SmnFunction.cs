/*
 * Implements the smn function, which sums the CalculatedNumber of the referenced cost estimate
 * lines. It is allowed only in Production and Time estimate modes. Like the other summation
 * functions, it skips the current line, excluded lines and lines whose formula excludes them from
 * other formulas.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    using System.ComponentModel;
    using System.Linq;
    using Contexts;
    using Enums;
    using Exceptions;
    using Interfaces;
    using Properties;
    using Attributes;

    public static class SmnFunction
    {
        [UsedInEstimateMode(CostEstimateCalculationMode.Production)]
        [UsedInEstimateMode(CostEstimateCalculationMode.Time)]
        [FunctionAvailableInCostEstimate]
        [Description("Sums the Number values of the specified lines")]
        public static decimal? Function(CostEstimateLineCalculationContext context,
            [Description("The lines to sum")]params LineReference[] references)
        {
            // Referencing a later line is rejected. A reference that ends exactly on the current
            // line passes this check, but the current line is then filtered out below.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // The mode is checked only after the reference check, so a forward reference is
            // reported before a wrong-mode error.
            if (new[] { CostEstimateCalculationMode.Production, CostEstimateCalculationMode.Time }
                .All(m => m != context.ParentContext.EstimateMode))
            {
                throw new ParserException(
                    string.Format(Resources.AvailableInProductionAndTimeModeFormattedString, "smn"));
            }

            // The line number must fall inside any one of the given references; lines outside
            // every reference are ignored.
            return context.ParentContext.Results
                .Where(l => LineReference.AnyContain(references, l.LineNumber) &&
                    l.LineNumber != context.LineNumber &&
                    !l.IsExcluded &&
                    (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas))
                .ToArray()
                .Sum(l => l.CalculatedNumber);
        }
    }
}
