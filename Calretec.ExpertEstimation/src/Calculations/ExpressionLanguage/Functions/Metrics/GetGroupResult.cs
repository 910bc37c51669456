/*
 * Shared fold behind the group quantity and group value metric functions. It resolves a resource
 * usage reference through the line context's cache and builds a lookup of the parent's resource
 * results whose type is Group. It then threads a running total, starting at zero, through the
 * caller's accumulator once per usage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
  public class GetGroupResult
  {
    public static decimal Function(MetricCalculationSheetLineCalculationContext context, ResourceUsageReference resourceUsageReference, Func<decimal, ResourceUsage, Dictionary<Guid, IResourceCalculationResultSummary>, decimal> accumulator)
    {
      var resourceUsages = context.ResourceUsageCache.Get(resourceUsageReference);
      // An unresolved reference is an error, not a zero result.
      if (resourceUsages == null)
      {
        throw new CalculationException("Resource usage reference not valid");
      }

      var groupResources = GroupResources(context);

      return resourceUsages.Values.Aggregate(decimal.Zero, (quantity, resourceUsage) => accumulator.Invoke(quantity, resourceUsage, groupResources));
    }

    /// <summary>
    /// Rebuilt on every call from the parent's results and keyed by the same resource ids that
    /// appear in ResourceQuantities.
    /// </summary>
    private static Dictionary<Guid, IResourceCalculationResultSummary> GroupResources(IMetricCalculationSheetLineCalculationContext context)
    {
      return context
        .ParentContext
        .ResourceResults
        .Where(resourceKvp => resourceKvp.Value.ResourceType == ResourceType.Group)
        .ToDictionaryWithCapacity(kvp => kvp.Key, kvp => kvp.Value);
    }
  }
}
