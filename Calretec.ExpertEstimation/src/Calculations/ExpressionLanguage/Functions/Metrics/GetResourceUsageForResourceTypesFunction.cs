/*
 * Exposes a sheet function that narrows a resource usage to resources whose type is among the
 * requested resource types. It passes a type-membership predicate, along with the optional usage
 * source, to the shared GetResourceUsageForPattern.Function.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
 using Calretec.ExpertEstimation.Calculations.Contexts;
 using Calretec.ExpertEstimation.Interfaces;
 
namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    [FunctionAlias("GetRURT")]
    public static class GetResourceUsageForResourceTypesFunction
    {
        [ResourceUsageFunction]
        [FunctionAvailableInMetricsCalculationSheet]
        [Description(
            "Returns the Resource Usage for Resource Type(s) based on either the Project or " +
            "provided Resource Usage source.")]
        public static ResourceUsageReference Function(
            MetricCalculationSheetLineCalculationContext context,
            [Description("The Resource Types to include (e.g. LMPSO)")]
            ResourceTypeReference resourceTypes,
            [Description("The Resource Usage source (optional)")]
            ResourceUsageReference resourceUsageReference = null)
        {
            return GetResourceUsageForPattern.Function(
                context,
                resource => Match(resource, resourceTypes),
                resourceUsageReference);
        }

        /// <summary>
        /// Membership is decided by ResourceTypeReference.Contains on the single type of the
        /// calculated resource summary, so a resource passes if its type is any one of the listed
        /// types.
        /// </summary>
        private static bool Match(IResourceCalculationResultSummary resource, ResourceTypeReference resourceTypes)
            => resourceTypes.Contains(resource.ResourceType);
   }
}
