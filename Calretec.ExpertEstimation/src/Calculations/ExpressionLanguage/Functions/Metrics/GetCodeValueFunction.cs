/*
 * Totals the cost values of the top-level codes that match a code reference in a code set, for
 * metric calculation sheet formulas. GetCodeHelper does both the matching and the summing. An
 * optional resource type reference is passed through to narrow which resource type values are
 * added.
 */
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    using System.ComponentModel;

    using Calretec.ExpertEstimation.Calculations.Contexts;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;

    public static class GetCodeValueFunction
    {
        [Description("Returns the sum of cost values for matching codes in the specified Code Set. Optional LMPSO resource type filter.")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static decimal Function(
            MetricCalculationSheetLineCalculationContext calculationContext,
            [Description("The Code Set Reference (or Name if Reference not assigned)")] StringConstantReference codeSetReference,
            [Description("The Code LookupValue (or Full Path Name if LookupValue not assigned) (with or without a wild card of *), in double inverted commas")] StringConstantReference codeReference,
            [Description("Optional resource types to include (e.g. LMPSO). If not specified, includes all resource types.")] ResourceTypeReference resourceTypes = null)
        {
            var codes = GetCodeHelper.GetTopLevelMatches(calculationContext, codeSetReference, codeReference);

            if (codes.Count == 0)
            {
                return decimal.Zero;
            }

            // resourceTypes is null when the formula omits the argument, and the helper receives
            // it as is.
            return GetCodeHelper.SumResourceTypeValuesFromCodes(codes, resourceTypes);
        }
    }
}
