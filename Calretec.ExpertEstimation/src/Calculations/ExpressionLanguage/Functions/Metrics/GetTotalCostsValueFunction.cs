using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the total cost value of the project
    /// </summary>
    [FunctionAlias(Alias)]
    public static class GetTotalCostsValueFunction
    {
        private const string Alias = "GetTC";

        /// <summary>
        /// Gets the sum of the total costs
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The sum of the total costs</returns>
        [Description("Returns the total cost value of the project")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context)
        {
            // Returns the project cost total already held by the parent context; nothing is
            // recalculated here.
            return context.ParentContext.CostTotal;
        }
    }
}
