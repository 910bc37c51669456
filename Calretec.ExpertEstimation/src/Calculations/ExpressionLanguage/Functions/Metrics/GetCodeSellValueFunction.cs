/*
 * Totals the Income of the top-level codes that match a code reference in a code set, for metric
 * calculation sheet formulas. Matching goes through GetCodeHelper with the same arguments as the
 * code quantity and code value functions, so all three select the same codes. Unlike the quantity
 * total, no filter is applied before summing.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    using System.ComponentModel;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
    using Calretec.ExpertEstimation.Dtos.Codes;

    /// <summary>
    /// Sums Income for the matched top-level codes, negative incomes included.
    /// </summary>
    public static class GetCodeSellValueFunction
    {
        [Description("Returns the sum of sell values for matching codes in the specified Code Set.")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(
            MetricCalculationSheetLineCalculationContext calculationContext,
            [Description("The Code Set Reference (or Name if Reference not assigned)")] StringConstantReference codeSetReference,
            [Description("The Code LookupValue (or Full Path Name if LookupValue not assigned) (with or without a wild card of *), in double inverted commas")] StringConstantReference codeReference)
        {
            var codes = GetCodeHelper.GetTopLevelMatches(calculationContext, codeSetReference, codeReference);

            // An empty match list returns zero straight away.
            if (codes.Count == 0)
            {
                return decimal.Zero;
            }

            // Example: incomes 100, -40 and 0 sum to 60. A negative income, such as a credit,
            // reduces the total.
            return codes
                .Select(c => c.Income)
                .DefaultIfEmpty(decimal.Zero)
                .Sum();
        }
    }
}
