/*
 * Exposes a resource usage's base value to metric calculation sheet formulas, also as GetBV, by
 * pricing each quantity through GetBaseResult.
 */
using System.ComponentModel;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
  [FunctionAlias("GetBV")]
  public static class GetBaseValueFunction
  {
    [Description("Returns the total Base Resource Value associated with the given Resource Usage")]
    [FunctionAvailableInMetricsCalculationSheet]
    public static decimal Function(
      MetricCalculationSheetLineCalculationContext context,
      [Description("The Resource Usage source")]ResourceUsageReference resourceUsageReference)
    {
      return GetBaseResult.Function(context, resourceUsageReference, UsageValue);
    }

    /// <summary>
    /// Value is the resource's calculated rate times the usage quantity, so 4 units at a rate of
    /// 12.5 give 50.
    /// </summary>
    private static decimal UsageValue(decimal quantity, IResourceCalculationResultSummary resource)
    {
      return resource.CalculatedRate * quantity;
    }
  }
}
