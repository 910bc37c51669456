/*
 * Builds the list of direct cost schedule item summaries shown for the spread allocation items the
 * user has selected, and keeps their allocated totals current. DisplaySummaryForSelectedItems
 * records the selection, loads each direct cost item referenced by the selected items'
 * allocations, and creates one summary per item through the factory, with totals summed from the
 * spread results. When a spread-results-changed message arrives, Handle recomputes the totals of
 * the summaries already shown, using the selection saved by the last display call. The _updating
 * flag makes either entry point return at once while the other, or itself, is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations
{
    public class AllocatedDirectItemsViewModel : ViewModel,
                                                 IHandle<SpreadResultItemModelsChangedClientMessage>
    {
        private readonly AllocatedItemSummaryViewModel.AllocationItemFactory _allocatedItemSummaryViewModelFactory;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        private readonly ISpreadResultsProvider _spreadResultsProvider;
        /// <summary>
        /// Ids of the allocation items selected in the last display call; RefreshSummaryItems reads
        /// them so refreshed totals cover the same selection.
        /// </summary>
        private readonly HashSet<Guid> _selectedItemIds = [];
        /// <summary>
        /// Set while a display or refresh is in progress, so a nested call through either entry
        /// point is ignored instead of rebuilding the collection mid-update.
        /// </summary>
        private bool _updating;

        public AllocatedDirectItemsViewModel(IClientEventBroker clientEventBroker,
                                            ISecurityProvider securityProvider,
                                            AllocatedItemSummaryViewModel.AllocationItemFactory allocatedItemSummaryViewModelFactory,
                                            IDirectCostScheduleProvider directCostScheduleProvider,
                                            IOverheadCostScheduleProvider overheadCostScheduleProvider,
                                            ISpreadResultsProvider spreadResultsProvider) : base(clientEventBroker, securityProvider)
        {
            _allocatedItemSummaryViewModelFactory = allocatedItemSummaryViewModelFactory;
            _directCostScheduleProvider = directCostScheduleProvider;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            _spreadResultsProvider = spreadResultsProvider;
        }

        public IEnumerable<AllocatedItemSummaryViewModel> AllocatedDirectCostScheduleItems => _allocatedDirectCostScheduleItems;

        private readonly BindableCollectionEx<AllocatedItemSummaryViewModel> _allocatedDirectCostScheduleItems = new BindableCollectionEx<AllocatedItemSummaryViewModel>(true);

        public void DisplaySummaryForSelectedItems(SpreadAllocationItemViewModel[] selectedItems)
        {
            if (_updating)
            {
                return;
            }

            _updating = true;

            var allocationItemSummaryViewModelDict = new Dictionary<Guid, AllocatedItemSummaryViewModel>();
            // Saved before building so that totals here and in later refreshes filter on exactly
            // this selection.
            _selectedItemIds.ReplaceWith(selectedItems.Select(i => i.Id));
            // The keys of each selected item's direct allocation dictionary are direct cost item
            // ids; the hash set drops ids shared by several selected items, so each item is looked
            // up once.
            var usedDirectCostItems = selectedItems.SelectMany(i => i.Model.DirectCostScheduleAllocations.Keys).ToHashSet();

            var directCostScheduleItemsById = _directCostScheduleProvider.GetModelsForIds(usedDirectCostItems).ToDictionary(k => k.Id, v => v);
            // Spread results are keyed by the same id as the direct cost item they belong to,
            // which is how each item finds its result below.
            var spreadResultItemsById = _spreadResultsProvider.Items.ToDictionaryWithCapacity(k => k.Id, v => v);

            foreach (var pair in directCostScheduleItemsById)
            {
                var spreadResult = spreadResultItemsById.ContainsKey(pair.Key) ? spreadResultItemsById[pair.Key] : null;
                // An item with no spread result gets an empty dictionary, so all its allocated
                // totals show as null rather than zero.
                var totalAllocatedValue = spreadResult == null ? new Dictionary<ResourceType, decimal?>() : CalculateTotalAllocatedValue(spreadResult, _selectedItemIds);
                var itemSummary = _allocatedItemSummaryViewModelFactory(pair.Value, totalAllocatedValue);
                allocationItemSummaryViewModelDict.Add(itemSummary.Id, itemSummary);
            }

            // Swaps in the new summaries in one call, so summaries for items no longer referenced
            // by the selection are dropped.
            _allocatedDirectCostScheduleItems.ReplaceAndUpdateWith(allocationItemSummaryViewModelDict.Values);
            _updating = false;
        }

        /// <summary>
        /// Sums, per resource type, the values allocated to this direct item by every selected
        /// overhead item and hidden item; allocations from unselected items are ignored.
        /// </summary>
        private Dictionary<ResourceType, decimal?> CalculateTotalAllocatedValue(DirectCostScheduleItemSpreadResultModel spreadResult,
                                                                                HashSet<Guid> selectedItemIds)
        {
            var totalAllocatedValue = new Dictionary<ResourceType, decimal?>();
            spreadResult.SpreadAllocationValueByOverheadItemId.Where(kvp => selectedItemIds.Contains(kvp.Key)).ForEach(kvp =>
            {
                foreach (var pair in kvp.Value)
                {
                    if (!totalAllocatedValue.ContainsKey(pair.Key))
                    {
                        // The first value seen for a resource type is stored as it is, even when
                        // null.
                        totalAllocatedValue.Add(pair.Key, pair.Value);
                    }
                    else if (pair.Value.HasValue)
                    {
                        // Later non-null values are added with a stored null counted as zero, so
                        // null then 5 gives 5 and 3 then 4 gives 7; a later null leaves the total
                        // unchanged, so a type stays null only if all its contributions are null.
                        totalAllocatedValue[pair.Key] = totalAllocatedValue[pair.Key].GetValueOrDefault() + pair.Value;
                    }
                }
            });

            // Hidden-item allocations go into the same dictionary, so a resource type's total
            // covers both sources.
            spreadResult.SpreadAllocationValueByHiddenItemId.Where(kvp => selectedItemIds.Contains(kvp.Key)).ForEach(kvp =>
            {
                foreach (var pair in kvp.Value)
                {
                    if (!totalAllocatedValue.ContainsKey(pair.Key))
                    {
                        totalAllocatedValue.Add(pair.Key, pair.Value);
                    }
                    else if (pair.Value.HasValue)
                    {
                        totalAllocatedValue[pair.Key] = totalAllocatedValue[pair.Key].GetValueOrDefault() + pair.Value;
                    }
                }
            });

            return totalAllocatedValue;
        }

        public void Handle(SpreadResultItemModelsChangedClientMessage message)
        {
            if (_updating)
            {
                return;
            }

            _updating = true;

            RefreshSummaryItems();

            _updating = false;
        }

        /// <summary>
        /// Updates the existing summaries in place rather than recreating them; it never adds or
        /// removes a summary.
        /// </summary>
        private void RefreshSummaryItems()
        {
            var spreadResultItemsById = _spreadResultsProvider.Items.ToDictionaryWithCapacity(k => k.Id, v => v);
            foreach (var item in _allocatedDirectCostScheduleItems)
            {
                // A summary whose spread result is no longer present keeps its previous totals.
                if (!spreadResultItemsById.ContainsKey(item.Id))
                {
                    continue;
                }

                var totalAllocatedValue = CalculateTotalAllocatedValue(spreadResultItemsById[item.Id], _selectedItemIds);
                item.ChangeItemAllocatedValue(totalAllocatedValue);
            }
        }
    }
}
