/*
 * Exposes the GetOCV expression function for metrics calculation sheets. It reads overhead cost
 * figures that are already totalled on the line's parent context and does no calculation of its
 * own.
 */
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetOCV")]
    public static class GetOverheadCostValueFunction
    {
        [Description("Returns the total value of the specified resource types from the Overhead Cost Schedule")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context,
            [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            // With no resource types given, the precomputed overall overhead total is returned
            // instead of summing the per-type entries.
            if (resourceTypes == null)
            {
                return context.ParentContext.OverheadCostTotal;
            }

            // Only per-type totals whose key the reference contains are added. If no key matches,
            // the result is 0, because Sum over an empty sequence is zero.
            return context.ParentContext.OverheadCostTotalsByResourceType.Where(resourceTypeTotal =>
                resourceTypes.Contains(resourceTypeTotal.Key)).Sum(resourceTypeTotal => resourceTypeTotal.Value);
        }
    }
}
