/*
 * Returns the direct cost total seen by an overhead schedule item cost estimate, either in full or
 * limited to the given resource types. Outside an overhead schedule context it throws a
 * ParserException.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class GetDirectCostValueFunction
    {
        [Description("Returns the total value of the specified resource types from the Direct Cost Schedule")]
        [AvailableOnlyInOverheadScheduleItemCostEstimate]
        [FunctionAvailableInCostEstimate]
        public static decimal Function(CostEstimateLineCalculationContext context, [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            if (!(context.ParentContext is IOverheadScheduleCostEstimateCalculationContext overheadScheduleContext))
            {
                throw new ParserException("The GetDirectCostValue function is not available in this context");
            }

            // Leaving the argument out gives the stored overall total, without summing the
            // per-type totals.
            if (resourceTypes == null)
            {
                //no need to filter
                return overheadScheduleContext.DirectCostTotal;
            }

            // Example: with per-type totals L=100, M=40 and S=10, "LM" gives 140. A requested type
            // with no entry adds nothing.
            return overheadScheduleContext.DirectCostTotalsByResourceType.Where(resourceTypeTotal => resourceTypes.Contains(resourceTypeTotal.Key)).Sum(resourceTypeTotal => resourceTypeTotal.Value);
        }
    }
}
