/*
 * Turns each current schedule line into its own summary item at the current grouping level,
 * skipping ids that are missing from the item lookup. Each item takes the parent's collated usage,
 * totals from that line's own consumed usage, percentages and unit quantities. It is then recorded
 * in the level's results, and all items are published to the analysis context as DTOs once the
 * loop ends.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.ExtensionMethods;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    /// <summary>
    /// Produces one summary item per schedule line, titled with its line number and description.
    /// </summary>
    [GroupingStrategy(CustomisedGroupingEnum.ScheduleItem)]
    public class ScheduleItemGroupingStrategy : GroupingStrategyBase, IGroupingStrategy
    {
        #region Implementation of IGroupingStrategy

        public void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
        {
            var itemsToAdd = new List<SummaryItemInfo>();

            groupingContext.CurrentItemIds.ForEach(id =>
            {
                // An id that is absent from ItemLookup produces no item and raises no error.
                if (!groupingContext.ItemLookup.TryGetValue(id, out var itemInformation))
                {
                    return;
                }

                var item = CreateSummaryItem(context, groupingContext, "Line {0} - {1}".FormatWith(itemInformation.Item.LineNumber, itemInformation.Item.Description), new List<Guid> { id });

                item.ConsumedResourceUsage = groupingContext.CollatedResourceUsage.GetValueOrDefault(parent);

                // Unlike the other strategies, percentages are set here directly from this single
                // line's totals.
                item.Item.FillInTotals(ConsumedUsageForItem(itemInformation, groupingContext, parent), groupingContext);

                // Runs after FillInTotals, because the percentages are worked out from the totals
                // just filled in.
                item.Item.SetPercentages(context);

                SetUnitQuantities(item, itemInformation, groupingContext);

                itemsToAdd.Add(item);

                // Results must already hold a list for CurrentLevel, or this indexer fails.
                groupingContext.Results[groupingContext.CurrentLevel].Add(item);
            });

            var dtos = GeneratePublishedDtos(itemsToAdd, context, groupingContext);

            context.Items.AddItems(dtos);
        }

        #endregion
    }
}
