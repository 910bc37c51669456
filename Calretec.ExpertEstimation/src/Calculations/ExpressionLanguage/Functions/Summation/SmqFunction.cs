/*
 * Implements the smq function, which sums the CalculatedQuantity of the referenced cost estimate
 * lines. It has no estimate-mode restriction and is marked as producing a quantity output.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    using System.ComponentModel;
    using System.Linq;
    using Attributes;
    using Contexts;
    using Exceptions;
    using Interfaces;
    using Properties;

    public static class SmqFunction
    {
        [FunctionOutput(FunctionOutputs.Quantity)]
        [FunctionAvailableInCostEstimate]
        [Description("Sums the Quantity of the specified lines")]
        public static decimal? Function(CostEstimateLineCalculationContext context,
            [Description("The lines to sum")]params LineReference[] references)
        {
            // Rejects any reference ending after the current line; this is the only validation smq
            // performs.
            if (references.Max(r => r.End) > context.LineNumber)
            {
                throw new CalculationException(Resources.InvalidFunctionLineReferenceMessage);
            }

            // Uses the same line filter as smn and smp, with CalculatedQuantity as the summed
            // value.
            return context.ParentContext.Results
                .Where(l => LineReference.AnyContain(references, l.LineNumber) &&
                    l.LineNumber != context.LineNumber &&
                    !l.IsExcluded &&
                    (l.CompiledFormula == null || !l.CompiledFormula.ExcludesLineFromOtherFormulas))
                .ToArray()
                .Sum(l => l.CalculatedQuantity);
        }
    }
}
