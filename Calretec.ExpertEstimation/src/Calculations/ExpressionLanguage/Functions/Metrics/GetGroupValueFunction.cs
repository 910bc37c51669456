/*
 * Exposes, as GetGV, the value of group resources in a resource usage to metric calculation sheet
 * formulas. It prices group quantities in the accumulator that GetGroupResult calls once per
 * usage.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
  [FunctionAlias("GetGV")]
  public static class GetGroupValueFunction
  {
    [Description("Returns the total Value associated with Group Resources in the given Resource Usage")]
    [FunctionAvailableInMetricsCalculationSheet]
    public static decimal Function(
      MetricCalculationSheetLineCalculationContext context,
      [Description("The Resource Usage source")]ResourceUsageReference resourceUsageReference)
    {
      return GetGroupResult.Function(context, resourceUsageReference, ValueAccumulator);
    }

    /// <summary>
    /// Each quantity whose resource is a group is multiplied by that group's calculated rate and
    /// added to the running value. For example, 2 at rate 10 and 3 at rate 5 add 35, and the
    /// ContainsKey filter keeps non-group resources away from the indexer.
    /// </summary>
    private static decimal ValueAccumulator(decimal value, ResourceUsage resourceUsage, System.Collections.Generic.Dictionary<Guid, Interfaces.IResourceCalculationResultSummary> groupResources)
    {
      value += resourceUsage.ResourceQuantities
        .Where(resourceQuantity => groupResources.ContainsKey(resourceQuantity.Key))
        .Sum(resourceQuantity => groupResources[resourceQuantity.Key].CalculatedRate * resourceQuantity.Value);
      return value;
    }
  }
}
