/*
 * Exposes, as GetGQ, the quantity of group resources in a resource usage to metric calculation
 * sheet formulas. GetGroupResult supplies the group resources and folds over the usages, while the
 * accumulator here adds each usage's quantities whose resource is a group.
 */
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
  [FunctionAlias("GetGQ")]
  public static class GetGroupQuantityFunction
  {
    [Description("Returns the total Group Resource Quantity associated with the given Resource Usage")]
    [FunctionAvailableInMetricsCalculationSheet]
    public static decimal Function(
      MetricCalculationSheetLineCalculationContext context,
      [Description("The Resource Usage source")]ResourceUsageReference resourceUsageReference)
    {
      return GetGroupResult.Function(context, resourceUsageReference, QuantityAccumulator);
    }

    /// <summary>
    /// Adds this usage's quantities for group resources to the running total and skips non-group
    /// resources. For example, a running 3 plus group quantities 2 and 4 gives 9.
    /// </summary>
    private static decimal QuantityAccumulator(decimal quantity, ResourceUsage resourceUsage, System.Collections.Generic.Dictionary<System.Guid, Interfaces.IResourceCalculationResultSummary> groupResources)
    {
      quantity += resourceUsage.ResourceQuantities.Where(resourceQuantity => groupResources.ContainsKey(resourceQuantity.Key)).Sum(resourceQuantity => resourceQuantity.Value);
      return quantity;
    }
  }
}
