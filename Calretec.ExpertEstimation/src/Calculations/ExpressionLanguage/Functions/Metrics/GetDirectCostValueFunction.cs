/*
 * Returns the direct cost schedule total for metric formulas, also as GetDCV, either whole or
 * restricted to chosen resource types.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    using System.ComponentModel;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

    [FunctionAlias("GetDCV")]
    public static class GetDirectCostValueFunction
    {
        [Description("Returns the total value of the specified resource types from the Direct Cost Schedule")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(
            MetricCalculationSheetLineCalculationContext context,
            [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            // Omitting the argument returns the overall total from the parent context instead of
            // summing per type.
            if (resourceTypes == null)
            {
                return context.ParentContext.DirectCostTotal;
            }

            // Only types that are both requested and present in the per-type totals count. For
            // example, totals L=100, M=40 and P=10 with L and M requested give 140, and a
            // requested type with no entry adds nothing.
            return context.ParentContext.DirectCostTotalsByResourceType
                .Where(resourceTypeTotal => resourceTypes.Contains(resourceTypeTotal.Key))
                .Sum(resourceTypeTotal => resourceTypeTotal.Value);
        }
    }
}
