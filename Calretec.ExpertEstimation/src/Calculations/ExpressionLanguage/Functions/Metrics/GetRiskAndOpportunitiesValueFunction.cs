using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the total value of the specified resource types from risk and opportunities
    /// </summary>
    // ReSharper disable once IdentifierTypo
    [FunctionAlias(Alias)]
    public static class GetRiskAndOpportunitiesValueFunction
    {
        private const string Alias = "GetRU";

        /// <summary>
        /// Gets the total value for the specified resource types from risk and opportunities 
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="resourceTypes">The resource types to include (e.g. LMPSO)</param>
        /// <returns>The sum of the resource types</returns>
        [Description("Returns the total value of the specified resource types from risk and opportunities")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context, [Description("The resource types to include (e.g. LMPSO)")] ResourceTypeReference resourceTypes = null)
        {
            // With no resource types the overall total is returned; otherwise only totals whose
            // resource type is in the given set are summed, and an empty selection gives 0.
            return resourceTypes is null
                ? context.ParentContext.RiskAndOpportunitiesTotal
                : context.ParentContext.RiskAndOpportunitiesTotalsByResourceType
                         .Where(resourceTypeTotal => resourceTypes.Contains(resourceTypeTotal.Key))
                         .Sum(resourceTypeTotal => resourceTypeTotal.Value);
        }
    }
}
