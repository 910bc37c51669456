/*
 * Exposes GetRUR, which filters resource usage to resources whose name matches a case-insensitive
 * wildcard pattern. It builds a matcher from the pattern and passes a name predicate, together
 * with the optional source reference, to GetResourceUsageForPattern.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRUR")]
    public static class GetResourceUsageForResourceFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description("Returns the Resource Usage for Resource(s) based on either the Project or provided Resource Usage source.")]
        public static ResourceUsageReference Function(MetricCalculationSheetLineCalculationContext context,
            [Description("Referenced Resource Name (with or without a wild card of *), in double inverted commas")] StringConstantReference pattern,
            [Description("The Resource Usage source (optional)")] ResourceUsageReference resourceUsageReference = null)
        {
            // Null, empty or whitespace-only patterns are rejected with a CalculationException
            // before any matcher is built.
            if (string.IsNullOrWhiteSpace(pattern.StringConstant))
            {
                throw new CalculationException("Resource name is required");
            }

            var matcher = WildcardMatch.CreateCaseInsensitiveMatcher(pattern.StringConstant);

            return GetResourceUsageForPattern.Function(context, resource => Match(resource, matcher), resourceUsageReference);
        }

        /// <summary>
        /// Only the resource's Name is tested against the pattern.
        /// </summary>
        private static bool Match(Interfaces.IResourceCalculationResultSummary resource, IMatcher matcher)
        {
            return matcher.IsMatch(resource.Name);
        }
    }
}
