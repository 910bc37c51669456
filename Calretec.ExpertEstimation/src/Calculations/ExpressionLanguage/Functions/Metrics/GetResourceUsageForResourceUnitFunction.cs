/*
 * Exposes a sheet function that narrows a resource usage to resources whose unit matches a
 * wildcard pattern. It checks the pattern first and then hands the filtering to the shared
 * GetResourceUsageForPattern.Function with a unit-matching predicate.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
 using Calretec.ExpertEstimation.Calculations.Contexts;
 using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRURU")]
    public static class GetResourceUsageForResourceUnitFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description(
            "Returns the Resource Usage for Resource Unit(s) based on either the Project or provided " +
            "Resource Usage source.")]
        public static ResourceUsageReference Function(
            MetricCalculationSheetLineCalculationContext context,
            [Description(
                "The Unit (with or without a wild card of *), in double inverted commas")]
            StringConstantReference pattern,
            [Description("The Resource Usage source (optional)")]
            ResourceUsageReference resourceUsageReference = null)
        {
            // A null, empty or whitespace-only unit stops the calculation with a
            // CalculationException before any matcher is built.
            if (
                string.IsNullOrWhiteSpace(pattern.StringConstant))
            {
                throw new CalculationException( "Unit is required");
            }

            // The matcher is built once here and captured by the predicate, so every resource the
            // shared function tests reuses it.
            var unitMatcher =  WildcardMatch.CreateCaseInsensitiveMatcher(pattern.StringConstant);

            return GetResourceUsageForPattern.Function(
                context,
                resource => unitMatcher.IsMatch( 
                    resource.Unit),
                resourceUsageReference);
        }
    }
}
