/*
 * Shared summing step behind the base quantity and base value metric functions. It resolves the
 * resource usages named by a reference through the line context's usage cache and flattens every
 * usage's resource quantities. It asks the caller's resolver to turn each quantity and its
 * calculated resource into a number, then adds the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
  public static class GetBaseResult
  {
    public static decimal Function(MetricCalculationSheetLineCalculationContext context, ResourceUsageReference resourceUsageReference, Func<decimal, IResourceCalculationResultSummary, decimal> valueResolver)
    {
      var resourceUsages = context.ResourceUsageCache.Get(resourceUsageReference);
      // A null from the cache means the reference did not resolve, and it is reported as a
      // calculation error rather than a zero total.
      if (resourceUsages == null)
      {
        throw new CalculationException("Resource usage reference not valid");
      }

      var resources = context.ParentContext.ResourceResults;

      // Example: usages holding {A: 2} and {A: 3, B: 1}, with A and B in the results, call the
      // resolver three times, and an identity resolver yields 6. A resource repeated across usages
      // is counted once per usage.
      return resourceUsages.Values.SelectMany(resourceUsage => resourceUsage.ResourceQuantities).Sum(resourceQuantity => Usage(resourceQuantity, resources, valueResolver));
    }

    private static decimal Usage(KeyValuePair<Guid, decimal> resourceQuantity, IDictionary<Guid, IResourceCalculationResultSummary> resources, Func<decimal, IResourceCalculationResultSummary, decimal> valueResolver)
    {
      // Resources missing from the results add zero and are never passed to valueResolver.
      if (!resources.TryGetValue(resourceQuantity.Key, out var resource))
      {
        return decimal.Zero;
      }

      return valueResolver.Invoke(resourceQuantity.Value, resource);
    }
  }
}
