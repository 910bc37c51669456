using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the sum of the Quantities of all contributing Schedule Items included in the referenced Resource Usage element
    /// </summary>
    // ReSharper disable once IdentifierTypo
    [FunctionAlias(Alias)]
    public static class GetScheduleItemQuantityFunction
    {
        private const string Alias = "GetSIQ";

        /// <summary>
        /// Gets the sum of the quantities for the referenced Resource Usage 
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="resourceUsageReference">The Resource Usage source (optional)</param>
        /// <returns>The sum of the quantities</returns>
        [FunctionAvailableInMetricsCalculationSheet]
        [Description("Returns the sum of the Quantities of all contributing Schedule Items included in the referenced Resource Usage element")]
        public static decimal Function(IMetricCalculationSheetLineCalculationContext context, [Description("The Resource Usage source (optional)")] ResourceUsageReference resourceUsageReference = null)
        {
            // A missing or empty usage source gives 0 rather than an error.
            if (!TryGetReferencedKeys(context, resourceUsageReference, out var costScheduleIds)) return decimal.Zero;

            // Each contributing item's quantity is counted once, whatever its usage values;
            // unknown ids contribute 0.
            return costScheduleIds.Sum(costScheduleId => GetReferencedQuantity(context, costScheduleId));
        }

        private static decimal GetReferencedQuantity(IMetricCalculationSheetLineCalculationContext context, Guid costScheduleItemId)
        {
            return context.ParentContext.CostScheduleItemCalculationModelsById.GetValueOrDefault(costScheduleItemId)?.Quantity ?? 0;
        }

        private static bool TryGetReferencedKeys(IMetricCalculationSheetLineCalculationContext context, ResourceUsageReference resourceUsageReference, out IEnumerable<Guid> costScheduleIds)
        {
            // Null reference selects the project's per-item usage, matching the other resource
            // usage functions.
            var referencedUsage = resourceUsageReference is null ? context.ParentContext.ResourceUsagePerScheduleItem : context.ResourceUsageCache.Get(resourceUsageReference);
            // Keys are copied to an array so the null-or-empty check and the sum work on the same
            // snapshot.
            costScheduleIds = referencedUsage?.Keys.ToArray();
            return !costScheduleIds.IsNullOrEmpty();
        }
    }
}
