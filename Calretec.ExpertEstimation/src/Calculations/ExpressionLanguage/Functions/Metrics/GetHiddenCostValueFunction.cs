/*
 * Returns the hidden items cost total for metric formulas, also as GetHCV, either whole or limited
 * to chosen resource types. It mirrors the direct cost function but reads the hidden totals.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    using System.ComponentModel;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

    [FunctionAlias("GetHCV")]
    public static class GetHiddenCostValueFunction
    {
        [Description("Returns the total value of the specified resource types from hidden items")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(
            MetricCalculationSheetLineCalculationContext context,
            [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            // With no type argument, the overall hidden total is returned directly.
            if (resourceTypes == null)
            {
                return context.ParentContext.HiddenCostTotal;
            }

            // Sums only the per-type totals whose type was requested, and requested types absent
            // from the totals contribute nothing.
            return context.ParentContext.HiddenCostTotalsByResourceType
                .Where(resourceTypeTotal => resourceTypes.Contains(resourceTypeTotal.Key))
                .Sum(resourceTypeTotal => resourceTypeTotal.Value);
        }
    }
}
