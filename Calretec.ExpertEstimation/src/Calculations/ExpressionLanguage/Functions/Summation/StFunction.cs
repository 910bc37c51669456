/*
 * Runs the cost-estimate SumFunction over the referenced lines, then derives a rate by dividing
 * the resulting Total by the given quantity.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Summation
{
    public static class StFunction
    {
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInCostEstimate]
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [Description("Sums the Total of the specified lines and sets the Resource Rate by dividing the total by the specified quantity")]
        public static void Function(Contexts.CostEstimateLineCalculationContext context,
            [Description("The lines to sum")] LineReference[] references,
            [Description("The quantity to divide the total by to get the rate")] decimal? quantity)
        {
            // Sets Total, ResourceUsage and ContributionRate, and applies SumFunction's line
            // reference check.
            SumFunction.Function(context, references);

            // A zero quantity skips the division and leaves CalculatedRate unchanged. A null
            // quantity passes this test, and the lifted division then yields null. A Total of 500
            // with quantity 20 gives a rate of 25.
            if (quantity != 0)
            {
                context.CalculatedRate = context.Total / quantity; 
            }
        }
    }
}
