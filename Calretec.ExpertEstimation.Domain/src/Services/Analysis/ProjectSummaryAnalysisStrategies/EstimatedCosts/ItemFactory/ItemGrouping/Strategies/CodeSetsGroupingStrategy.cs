/*
 * Groups the current items by the codes of the code set chosen in the current customisation.
 * Execute reads the code set and its allocation results through the two repositories. For each
 * code with no child codes, it collects the usage of the matching current items, records the item
 * ids and each item's usage on the summary, and fills in the totals from the summed usage.
 * Summaries with at least one item become published DTOs appended to the context's items. Nothing
 * is added when no code set is chosen or the code set is not found.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    [GroupingStrategy(CustomisedGroupingEnum.CodeSet)]
    public sealed class CodeSetsGroupingStrategy : GroupingStrategyBase, IGroupingStrategy
    {
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICodeSetRepository _codeSetRepository;

        public CodeSetsGroupingStrategy(
            ICodeSetAllocationsRepository codeSetAllocationsRepository,
            ICodeSetRepository codeSetRepository)
        {
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _codeSetRepository = codeSetRepository;
        }

        public void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
        {
            Guid projectId = context.Project.Id;

            if (!groupingContext.CurrentCustomisation.CodeSetId.HasValue)
            {
                return; // nothing to do
            }

            // Code set
            //
            if (!TryGetCodeSet(projectId, groupingContext.CurrentCustomisation.CodeSetId.Value, out ICodeSet codeSet))
            {
                return;
            }

            // Get Usage per Schedule Item
            //
            IDictionary<Guid, IDictionary<Guid, ResourceUsage>> scheduleItemResourceUsageByCodeId 
                = GetScheduleItemResourceUsages(projectId, codeSet.Id);

            // Parent Lookup
            //
            HashSet<Guid> codeParentIds = codeSet.Items.Select(code => code.ParentId).ToHashSet();

            // Consumed Codes Lookup
            //
            Dictionary<Guid, ICode> codesById = codeSet.Items.ToDictionaryWithCapacity(item => item.Id);

            // Top-level summaries
            //
            var topLevelCodes = codeSet.Items.Where(code => !codeParentIds.Contains(code.Id));
            // The codes used here are those that no other code names as its parent, so a code with
            // children gets no summary of its own. A code's summary joins the list only when at
            // least one of its allocated items passes the filters.
            var summaryItems = topLevelCodes.Aggregate(new List<SummaryItemInfo>(), (collection, code) =>
            {
                // Create top-level item
                //
                var codeSumamry = CreateSummaryItem(context, groupingContext, code.GetCodeNameWithPath(codesById));
                                              
                // Allocation results map a code id to usage per schedule item id, so a code with
                // no allocation yields nothing.
                if (!scheduleItemResourceUsageByCodeId.TryGetValue(code.Id, out IDictionary<Guid, ResourceUsage> usageByItemId))
                {
                    return collection; // no usage for this code
                }

                // Add usage per item code
                //
                ResourceUsage totalUsageForCode = new ResourceUsage();
                foreach (KeyValuePair<Guid, ResourceUsage> usageForItem in usageByItemId)
                {
                    Guid scheduleItemId = usageForItem.Key;
                    ResourceUsage scheduleItemUsage = usageForItem.Value;

                    if (scheduleItemUsage.Resources.None())
                    {
                        continue; // no consumption
                    }

                    if (!TryGetItemInfo(groupingContext, scheduleItemId, out ItemInformation itemInfo))
                    {
                        continue; // item does not match customisation filter
                    }

                    codeSumamry.CostScheduleItemIds.Add(scheduleItemId);

                    // Here ConsumedResourceUsage is keyed by schedule item id and holds each
                    // item's own usage for this code.
                    codeSumamry.ConsumedResourceUsage[scheduleItemId] = scheduleItemUsage;

                    SetUnitQuantities(codeSumamry, itemInfo, groupingContext);

                    // This keeps a running sum across all accepted items. Two items using 3 and 5
                    // of one resource give 8.
                    totalUsageForCode.AddQuantities(new[] { scheduleItemUsage });
                }

                if (codeSumamry.CostScheduleItemIds.Any())
                {
                    // Totals are filled in once from the summed usage, after every item has been
                    // added.
                    codeSumamry.Item.FillInTotals(totalUsageForCode, groupingContext);

                    collection.Add(codeSumamry);
                }

                return collection;
            });

            // Add unique codes to summary
            var newSummaryItemDtos = GeneratePublishedDtos(summaryItems, context, groupingContext);

            context.Items.AddItems(newSummaryItemDtos);
        }

        /// <summary>
        /// Returns each code id mapped to that code's usage per schedule item for the given code
        /// set. SingleOrDefault throws if the project has more than one allocation result for the
        /// set. When there is none, the empty dictionary makes Execute skip every code.
        /// </summary>
        private IDictionary<Guid, IDictionary<Guid, ResourceUsage>> GetScheduleItemResourceUsages(Guid projectId, Guid codeSetId)
        {
            var items = _codeSetAllocationsRepository
                .GetForRead(projectId, false)
                .Items.SingleOrDefault(allocationResults => allocationResults.CodeSetId == codeSetId)
                ?.Items;

            if (items == null)
            {
                return new Dictionary<Guid, IDictionary<Guid, ResourceUsage>>();
            }

            return items.ToDictionaryWithCapacity(allocationResult => allocationResult.CodeId,
                allocationResult => allocationResult.ScheduleItemResourceUsage);
        }

        /// <summary>
        /// Finds the code set by id among the project's code sets and returns false when it is
        /// absent. SingleOrDefault throws if two code sets share the id.
        /// </summary>
        private bool TryGetCodeSet(Guid projectId, Guid codeSetId, out ICodeSet codeSet)
        {
            codeSet = _codeSetRepository
                .GetForRead(projectId, false)
                .Items.SingleOrDefault(a => a.Id == codeSetId);

            return codeSet != null;
        }

        /// <summary>
        /// An item counts only if it is among the current items and has an entry in ItemLookup.
        /// When it is not among the current items, itemInfo is null.
        /// </summary>
        private static bool TryGetItemInfo(
            ItemGroupingContext groupingContext, Guid scheduleItemId, out ItemInformation itemInfo)
        {
            itemInfo = null;

            if (!groupingContext.CurrentItemIds.Contains(scheduleItemId))
            {
                return false;
            }

            return groupingContext.ItemLookup.TryGetValue(scheduleItemId, out itemInfo);
        }
    }
}
