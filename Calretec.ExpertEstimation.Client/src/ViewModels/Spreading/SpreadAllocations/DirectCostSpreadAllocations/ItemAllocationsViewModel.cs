using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    /// <summary>
    /// Shows, for the direct cost lines selected in the spread allocations properties, the amounts
    /// spread onto them from overhead items and from hidden direct items (one summary row each),
    /// taken from the project's spread results.
    /// </summary>
    public class ItemAllocationsViewModel : PropertyChangedBaseEx
    {
        private readonly ISpreadResultsProvider _spreadResultsProvider;
        private readonly AllocationItemSummaryViewModel _overhead = new AllocationItemSummaryViewModel(SpreadAllocationType.Overhead);
        private readonly AllocationItemSummaryViewModel _hidden = new AllocationItemSummaryViewModel(SpreadAllocationType.Hidden);
        private bool _isEscalationDataVisible;

        public ItemAllocationsViewModel(ISpreadResultsProvider spreadResultsProvider)
        {
            _spreadResultsProvider = spreadResultsProvider;
            Items = new BindableCollectionEx<AllocationItemSummaryViewModel>(new[] { _overhead, _hidden }, false);
        }

        public BindableCollectionEx<AllocationItemSummaryViewModel> Items { get; }

        public bool IsEscalationDataVisible
        {
            get => _isEscalationDataVisible;
            private set
            {
                if (_isEscalationDataVisible == value) return;
                _isEscalationDataVisible = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Recomputes both rows for the given lines; an empty selection clears them.
        /// </summary>
        public void DisplaySummaryForSelectedItems(DirectCostScheduleSpreadAllocationsItemViewModel[] selectedItems, bool isEscalationDataVisible)
        {
            IsEscalationDataVisible = isEscalationDataVisible;

            var selectedIds = new HashSet<Guid>(selectedItems.Select(i => i.Id));
            var spreadResults = _spreadResultsProvider.Items.Where(r => selectedIds.Contains(r.Id)).ToArray();
            var estimatedTotal = selectedItems.Any(i => i.Model.EstimatedTotal.HasValue)
                ? selectedItems.Sum(i => i.Model.EstimatedTotal ?? 0m)
                : (decimal?)null;

            _overhead.SetAllocatedValues(SumByResourceType(spreadResults.SelectMany(r => r.SpreadAllocationValueByOverheadItemId.Values)), estimatedTotal);
            _hidden.SetAllocatedValues(SumByResourceType(spreadResults.SelectMany(r => r.SpreadAllocationValueByHiddenItemId.Values)), estimatedTotal);
        }

        /// <summary>
        /// Adds up the amounts per resource type; a type seen only with null amounts stays null.
        /// </summary>
        private static IDictionary<ResourceType, decimal?> SumByResourceType(IEnumerable<Dictionary<ResourceType, decimal?>> allocations)
        {
            var totals = new Dictionary<ResourceType, decimal?>();
            foreach (var pair in allocations.SelectMany(a => a))
            {
                if (!totals.TryGetValue(pair.Key, out var total))
                {
                    totals.Add(pair.Key, pair.Value);
                }
                else if (pair.Value.HasValue)
                {
                    totals[pair.Key] = total.GetValueOrDefault() + pair.Value.Value;
                }
            }

            return totals;
        }
    }
}
