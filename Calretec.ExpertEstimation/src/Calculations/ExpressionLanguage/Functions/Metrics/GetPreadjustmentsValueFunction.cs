/*
 * Exposes the GetPRV metrics-sheet function. It reads pre-adjustment totals from the line's parent
 * context, either as one overall figure or limited to chosen resource types.
 */
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetPRV")]
    public static class GetPreadjustmentsValueFunction
    {
        [Description("Returns the total value of the specified resource types from pre-adjustments")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context,
            [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            // A missing argument returns the whole pre-adjustments total without looking at the
            // per-type breakdown.
            if (resourceTypes == null)
            {
                return context.ParentContext.PreadjustmentsTotal;
            }

            // Otherwise only the per-type totals whose key the reference contains are summed. No
            // matching key gives 0.
            return context.ParentContext.PreadjustmentsTotalsByResourceType.Where(resourceTypeTotal =>
                resourceTypes.Contains(resourceTypeTotal.Key)).Sum(resourceTypeTotal => resourceTypeTotal.Value);
        }
    }
}
