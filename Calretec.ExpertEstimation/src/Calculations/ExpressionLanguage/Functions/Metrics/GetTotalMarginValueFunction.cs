using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the total margin value of the project
    /// </summary>
    // ReSharper disable once IdentifierTypo
    [FunctionAlias(Alias)]
    public static class GetTotalMarginValueFunction
    {
        private const string Alias = "GetTM";

        /// <summary>
        /// Gets the sum of the total margins
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The sum of the total margins</returns>
        [Description("Returns the total margin value of the project")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(MetricCalculationSheetLineCalculationContext context)
        {
            // Returns the project margin total already held by the parent context; nothing is
            // recalculated here.
            return context.ParentContext.MarginTotal;
        }
    }
}
