/*
 * Exposes a resource usage's base quantity to metric calculation sheet formulas, also under the
 * alias GetBQ. It gives GetBaseResult an identity resolver, so each resource quantity found in the
 * parent results is summed unchanged.
 */
using System.ComponentModel;

using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
  [FunctionAlias("GetBQ")]
  public static class GetBaseQuantityFunction
  {
    [Description("Returns the total Base Resource Quantity associated with the given Resource Usage")]
    [FunctionAvailableInMetricsCalculationSheet]
    public static decimal Function(
      MetricCalculationSheetLineCalculationContext context,
      [Description("The Resource Usage source")]ResourceUsageReference resourceUsageReference)
    {
      return GetBaseResult.Function(context, resourceUsageReference, UsageQuantity);
    }

    /// <summary>
    /// Ignores the resource summary; it takes one only to match the resolver signature
    /// GetBaseResult expects.
    /// </summary>
    private static decimal UsageQuantity(decimal quantity, Interfaces.IResourceCalculationResultSummary resource)
    {
      return quantity;
    }
  }
}
