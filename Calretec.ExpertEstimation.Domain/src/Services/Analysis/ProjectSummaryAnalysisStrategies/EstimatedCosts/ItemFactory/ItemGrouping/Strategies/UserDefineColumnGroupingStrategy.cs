/*
 * Groups the current cost schedule items by their value in one user-defined column, producing one
 * summary item per distinct value. Blank values share a single "Other" row. Each row accumulates
 * the consumed resource usage of its items, and that usage becomes its totals before the rows are
 * published as DTOs into context.Items.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using static Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.ExtensionMethods;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    [GroupingStrategy(CustomisedGroupingEnum.UserDefines)]
    public class UserDefineColumnGroupingStrategy : GroupingStrategyBase, IGroupingStrategy
    {

        #region Implementation of IGroupingStrategy

        public void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
        {
            var valueGrouping = new Dictionary<string, SummaryItemInfo>();
            // Holds usage per summary row, keyed by the row item's integer Id. The same pass that
            // creates a row also adds its entry, so every row has one when totals are filled.
            var resourceUsageByGroup = new Dictionary<int, ResourceUsage>();

            groupingContext.CurrentItemIds.ForEach(id =>
            {
                if (!groupingContext.ItemLookup.TryGetValue(id, out var itemInformation))
                {
                    return;
                }

                // Items are expected to implement IReferenceUserDefinedColumns; otherwise the cast
                // throws InvalidCastException.
                var reference = (IReferenceUserDefinedColumns)itemInformation.Item;

                // Items with no value for the selected column are skipped and appear in no row.
                if (!reference.UserColumnValues.TryGetValue(groupingContext.CurrentCustomisation.UserDefineColumnId.GetValueOrDefault(), out var userValue))
                {
                    return;
                }

                // The lookup key appends SummaryItemId to the blank-value label, so it cannot
                // merge with a user value that spells the same text. For example, schedule type S
                // and id 7 give the key "Other S items7" and the name "Other S items".
                var valueLookup = userValue.IsNullOrWhiteSpace() ? "Other {0} items{1}".FormatWith(groupingContext.ScheduleType, groupingContext.SummaryItemId) : userValue;
                var valueName = userValue.IsNullOrWhiteSpace() ? "Other {0} items".FormatWith(groupingContext.ScheduleType) : userValue;
                var item = GetOrCreateItemForUserColumnValue(context, groupingContext, valueGrouping, valueLookup, valueName, parent);

                item.CostScheduleItemIds.Add(id);

                var consumedUsage = ConsumedUsageForItem(itemInformation, groupingContext, parent);

                if (resourceUsageByGroup.ContainsKey(item.Item.Id))
                {
                    // Folds this item's consumed usage into the row's running total; the first
                    // item of a row starts a new ResourceUsage instead.
                    resourceUsageByGroup[item.Item.Id].AddQuantities(new[] { consumedUsage });
                }
                else
                {
                    resourceUsageByGroup.Add(item.Item.Id, new ResourceUsage(new[] { consumedUsage }));
                }

                SetUnitQuantities(item, itemInformation, groupingContext);
            });

            foreach (var value in valueGrouping.Values)
            {
                if (resourceUsageByGroup.ContainsKey(value.Item.Id))
                {
                    value.Item.FillInTotals(resourceUsageByGroup[value.Item.Id], groupingContext);
                }
            }

            var dtos = GeneratePublishedDtos(valueGrouping.Values, context, groupingContext);

            context.Items.AddItems(dtos);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the row for lookupValue, creating it on first use with the parent's collated
        /// usage as its ConsumedResourceUsage, so each distinct key maps to exactly one
        /// SummaryItemInfo.
        /// </summary>
        private SummaryItemInfo GetOrCreateItemForUserColumnValue(AnalysisContext context, ItemGroupingContext groupingContext, Dictionary<string, SummaryItemInfo> valueGrouping, string lookupValue, string name, Guid parent)
        {
            if (valueGrouping.TryGetValue(lookupValue, out var item))
            {
                return item;
            }

            item = CreateSummaryItem(context, groupingContext, name);

            item.ConsumedResourceUsage = groupingContext.CollatedResourceUsage.GetValueOrDefault(parent);

            valueGrouping[lookupValue] = item;

            return item;
        }

        #endregion
    }
}
