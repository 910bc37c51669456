using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Metrics
{
    /// <summary>
    /// Returns the Resource Usage for Schedule items with the nominated value in the specified Schedule User Defined Column
    /// </summary>
    [FunctionAlias(AliasRUSUDC)]
    [FunctionAlias(AliasRUScheduleUDCValue)]
    public static class GetResourceUsageForScheduleUserDefinedColumnValueFunction
    {
        private const string AliasRUSUDC = "GetRUSUDC";

        private const string AliasRUScheduleUDCValue = "GetResUsageForScheduleUDCVal";

        /// <summary>
        /// Gets the resource usage 
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="columnReference">The Schedule User Defined Column Reference</param>
        /// <param name="columnValue">The User Defined Column value (with or without a wild card of *), in double inverted commas</param>
        /// <param name="resourceUsage">The Resource Usage source (optional)</param>
        /// <returns>The calculated resource usage per Schedule Item</returns>
        [ResourceUsageFunction]
        [Description("Returns the Resource Usage for Schedule items with the nominated value in the specified Schedule User Defined Column based on either the Project or provided Resource Usage source.")]
        [FunctionAvailableInMetricsCalculationSheet]
        public static ResourceUsageReference Function(MetricCalculationSheetLineCalculationContext context, [Description("The Schedule User Defined Column Reference")] StringConstantReference columnReference, [Description("The User Defined Column value (with or without a wild card of *), in double inverted commas")] StringConstantReference columnValue, [Description("The Resource Usage source")] ResourceUsageReference resourceUsage = null)
        {
            // Looks the column up by its reference text with calvetro, case-sensitive equality.
            // SingleOrDefault throws if two columns share the same reference.
            KeyValuePair<Guid, string> columnById = context.ParentContext.UserDefinedColumnsById.SingleOrDefault(userColumnById => userColumnById.Value == columnReference.StringConstant);

            // A missing column leaves the default pair (empty Guid, null name), which is how
            // absence is detected here.
            if (columnById.Equals(default(KeyValuePair<Guid, string>)))
            {
                // An unknown column reference fails the whole calculation rather than returning
                // empty usage.
                throw new CalculationException($"User defined column with reference {columnReference.StringConstant} not found");
            }            
            
            // The column is resolved before the usage source, so a bad reference is reported
            // before any usage is read.
            var usageRef = GetResourceUsageForPattern.UsagesToReference(context, resourceUsage);

            var scheduleItems = GetScheduleItems(context, columnById.Key, columnValue);

            var references = GetResourceUsageFilteredForScheduleItems(usageRef, scheduleItems);

            return context.ResourceUsageCache.Set(references);
        }

        /// <summary>
        /// Returns the ids of schedule items whose value in the given column matches the wildcard
        /// pattern case-insensitively.
        /// </summary>
        private static Guid[] GetScheduleItems(IMetricCalculationSheetLineCalculationContext context, Guid columnId, StringConstantReference columnValue)
        {
            IMatcher matcher = WildcardMatch.CreateCaseInsensitiveMatcher(columnValue.StringConstant);
            List<Guid> idList = new List<Guid>();
            
            foreach(var scheduleItemCalculationModelById in context.ParentContext.CostScheduleItemCalculationModelsById)
            {
                // Items with no value stored for this column are skipped rather than matched
                // against an empty string.
                if (scheduleItemCalculationModelById.Value.UserColumnValues.TryGetValue(columnId, out string userColumnValue) && matcher.IsMatch(userColumnValue))
                {
                    idList.Add(scheduleItemCalculationModelById.Key);
                }
            }

            return idList.ToArray();
        }

        /// <summary>
        /// Keeps usage only for the selected items and drops null usage values in the same pass.
        /// </summary>
        private static Dictionary<Guid, ResourceUsage> GetResourceUsageFilteredForScheduleItems(Dictionary<Guid, ResourceUsage> usageRef, Guid[] scheduleItems)
        {
            return
                usageRef
                    .Where(c => scheduleItems.Contains(c.Key) && c.Value != null)
                    .ToDictionaryWithCapacity(
                        i => i.Key,
                        i => i.Value);
        }
    }
}
