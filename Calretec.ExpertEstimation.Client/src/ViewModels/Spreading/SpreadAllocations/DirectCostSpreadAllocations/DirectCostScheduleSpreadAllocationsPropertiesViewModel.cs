/*
 * Drives the properties pane for the selected direct cost schedule items in spread allocations. It
 * totals values across the selection and shows a property's value only where the items share it.
 * Edits to PercentageAllocated or AllocatedTo are not stored locally; they go through Set to the
 * update callback, which receives the items, a field parsed from the property name and the new
 * value. RefreshData recomputes totals, shared values and lock state, then updates the allocation
 * summary. Broker messages refresh that summary when spread results change, or re-announce
 * escalation visibility when cash flow scenario options or the active scenario change.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    public class DirectCostScheduleSpreadAllocationsPropertiesViewModel : PropertiesViewModelBase<DirectCostScheduleSpreadAllocationsItemViewModel>, ISupportFormatting,
        IHandle<SpreadResultItemModelsChangedClientMessage>,
        IHandle<CashFlowScenarioOptionsUpdatedClientMessage>,
        IHandle<ActiveCashFlowScenarioChangedClientMessage>
    {
        /// <summary>
        /// The weighting decides which input is hidden: EnteredPercentage hides AllocatedTo, and
        /// ItemValue hides PercentageAllocated.
        /// </summary>
        private readonly CostScheduleItemWeighting _itemWeighting;
        /// <summary>
        /// Receives the selected items, the field whose name matches the edited property, and the
        /// new value.
        /// </summary>
        private readonly Action<DirectCostScheduleSpreadAllocationsItemViewModel[], OverheadCostScheduleItemFields, object> _updateOverheadCallback;
        private readonly ICashFlowScenarioProvider _cashFlowScenarioProvider;

        public DirectCostScheduleSpreadAllocationsPropertiesViewModel(Guid lockScope, CostScheduleItemWeighting itemWeighting,
            Action<DirectCostScheduleSpreadAllocationsItemViewModel[], OverheadCostScheduleItemFields, object> updateOverheadCallback,
            IClientEventBroker clientEventBroker,
            ItemAllocationsViewModel itemAllocationsViewModel, FormattingViewModel formattingViewModel, ICashFlowScenarioProvider cashFlowScenarioProvider)
            : base(lockScope, clientEventBroker)
        {
            _itemWeighting = itemWeighting;
            _updateOverheadCallback = updateOverheadCallback;
            _cashFlowScenarioProvider = cashFlowScenarioProvider;
            AllocationItems = itemAllocationsViewModel;
            FormattingViewModel = formattingViewModel;
        }
        public AllocatedDirectItemsViewModel AllocatedDirectItems { get; }

        /// <summary>
        /// Read from the provider on every access, so the scenario message handlers only need to
        /// raise a change for bindings to query it again.
        /// </summary>
        public bool IsEscalationDataVisible => _cashFlowScenarioProvider.IsEscalationIncludedInSell;

        /// <summary>
        /// Editing needs at least one selected item, every item Contributing and none hidden, as
        /// well as the base permission and not read-only.
        /// </summary>
        public override bool CanEdit => base.CanEdit && Items.Any() && Items.All(i => i.Model.ItemType == CostScheduleItemType.Contributing) && Items.All(i => !i.Model.IsHidden) && !IsReadOnly;

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        /// <summary>
        /// Line numbers are grouped into ranges by ToRanges and turned into text by AsString; an
        /// empty selection gives an empty string.
        /// </summary>
        public string LineNumbers => Items.IsNullOrEmpty() ? string.Empty : Items.Select(i => i.Model.LineNumber).ToRanges().AsString();

        /// <summary>
        /// Gets a value indicating if items are part of a lock, and who by.
        /// </summary>
        private string _lockedBy;
        public string LockedBy
        {
            get { return _lockedBy; }
            private set
            {
                if (string.Equals(_lockedBy, value, StringComparison.Ordinal)) return;
                _lockedBy = value;
                NotifyOfPropertyChange(nameof(LockedBy));
            }
        }
        private bool _isLocked;
        public bool IsLocked
        {
            get { return _isLocked; }
            private set
            {
                if (Equals(_isLocked, value)) return;
                _isLocked = value;
                NotifyOfPropertyChange(nameof(IsLocked));
            }
        }

        public ItemAllocationsViewModel AllocationItems { get; }

        public FormattingViewModel FormattingViewModel { get; }

        public decimal? SumEstimatedTotal
        {
            get
            {
                if (Items.IsNullOrEmpty()) return null;
                // Summation rows count only when every selected item is a summation. A selection
                // with a non-summation item of 100 and a summation of 300 totals 100. Parent rows
                // use EstimatedTotal when collapsed and CostEstimateEstimatedTotal when expanded.
                return Items.Where(i => Items.All(item => item.IsSummation) || !i.IsSummation).Sum(i => (i.IsParent ?? false) ? i.IsCollapsed ? i.Model.EstimatedTotal : i.Model.CostEstimateEstimatedTotal : i.Model.EstimatedTotal);
            }
        }
        public decimal? SumEstimatedTotalInclEscalation
        {
            get
            {
                if (Items.IsNullOrEmpty()) return null;
                // Uses the same summation filter. Expanded parents add their cost-estimate
                // escalation totals to CostEstimateEstimatedTotal; every other row adds
                // resource-type escalation totals to EstimatedTotal. Null escalations count as 0,
                // so a total of 200 with escalations 10 and null gives 210.
                return Items.Where(i => Items.All(item => item.IsSummation) || !i.IsSummation)
                    .Sum(i => (i.IsParent ?? false) && !i.IsCollapsed ?
                    i.Model.CostEstimateEstimatedTotal + i.Model.ResourceTypeCostEstimateEscalationTotals.Values.Sum(v => v ?? 0) :
                    i.Model.EstimatedTotal + i.Model.ResourceTypeEscalationTotals.Values.Sum(v => v ?? 0));
            }
        }

        public bool IsAllocatedToHidden => _itemWeighting == CostScheduleItemWeighting.EnteredPercentage;

        /// <summary>
        /// LINQ Sum over nullable decimals skips null values and returns 0 for an empty selection.
        /// </summary>
        public decimal? AllocatedValue => Items.Sum(i => i.AllocatedValue);
        public decimal? OtherAllocatedValue => Items.Sum(i => i.OtherAllocatedValue);
        public decimal? TotalAllocatedValue => Items.Sum(i => i.TotalAllocatedValue);

        public bool IsAllocatedToReadOnly => Items.Any(i => i.IsAllocatedToReadOnly);

        public bool IsPercentageAllocatedReadOnly => Items.Any(i => i.IsPercentageAllocatedReadOnly);

        public bool IsPercentageAllocatedHidden => _itemWeighting == CostScheduleItemWeighting.ItemValue;

        private decimal? _percentageAllocated;
        /// <summary>
        /// Gets or sets PercentageAllocated.
        /// </summary>
        public decimal? PercentageAllocated
        {
            get { return _percentageAllocated; }
            set
            {
                // An unchanged value is ignored; otherwise the edit is sent to the items through
                // Set, and the backing field is reloaded from the items in RefereshProperties.
                if (Nullable.Equals(_percentageAllocated, value)) return;
                Set(nameof(PercentageAllocated), value);
                NotifyOfPropertyChange(nameof(PercentageAllocated));
            }
        }

        private bool _allocatedTo;
        /// <summary>
        /// Gets or sets AllocatedTo.
        /// </summary>
        public bool AllocatedTo
        {
            get { return _allocatedTo; }
            set
            {
                if (Equals(_allocatedTo, value)) return;
                Set(nameof(AllocatedTo), value);
                NotifyOfPropertyChange(nameof(AllocatedTo));
            }
        }

        private void RefreshSummations()
        {
            NotifyOfPropertyChange(() => LineNumbers);
            NotifyOfPropertyChange(() => SumEstimatedTotal);
        }

        private void RefreshLocks()
        {
            IsLocked = Items.Any(i => i.IsLocked);
            // Joins each item's LockedBy with commas, one entry per selected item.
            LockedBy = string.Join(", ", Items.Select(i => i.LockedBy));
        }

        private void Set(string field, object newValue)
        {
            // Edits are dropped when the pane is read-only or nothing is selected.
            if (IsReadOnly) return;
            var items = Items.ToArray();
            if (items.Length == 0) return;

            // The property name must match an OverheadCostScheduleItemFields member, or Enum.Parse
            // throws; "AllocatedTo" parses to the member of that name.
            _updateOverheadCallback(items, (OverheadCostScheduleItemFields)Enum.Parse(typeof(OverheadCostScheduleItemFields), field), newValue);
        }

        protected override void RefreshData()
        {
            RefreshSummations();
            RefereshProperties();
            RefreshLocks();

            // The summary is refreshed even for an empty selection, so the allocation view is
            // cleared along with the pane.
            AllocationItems.DisplaySummaryForSelectedItems(Items.ToArray(), IsEscalationDataVisible);
            // A null property name tells bindings that every property changed; this is skipped
            // when nothing is selected.
            if (!Items.Any())
                return;
            NotifyOfPropertyChange(null);
        }

        private void RefereshProperties()
        {
            // The backing fields are written directly so that loading shared values does not call
            // the update callback.
            _percentageAllocated = Items.Select(i => i.PercentageAllocated).SameOrDefault();
            _allocatedTo = Items.Select(i => i.AllocatedTo).SameOrDefault();
        }

        public void Handle(SpreadResultItemModelsChangedClientMessage message)
        {
            // Spread results changed, so the allocation summary is rebuilt for the current
            // selection.
            AllocationItems.DisplaySummaryForSelectedItems(Items.ToArray(), IsEscalationDataVisible);
        }

        public void Handle(CashFlowScenarioOptionsUpdatedClientMessage message)
        {
            NotifyOfPropertyChange(() => IsEscalationDataVisible);
        }

        public void Handle(ActiveCashFlowScenarioChangedClientMessage message)
        {
            NotifyOfPropertyChange(() => IsEscalationDataVisible);
        }

        /// <summary>
        /// Creation signature that takes the lock scope, weighting, item collection and overhead
        /// update callback.
        /// </summary>
        public delegate DirectCostScheduleSpreadAllocationsPropertiesViewModel Factory(Guid lockScope, CostScheduleItemWeighting itemWeighting, BindableCollectionEx<DirectCostScheduleSpreadAllocationsItemViewModel> directCostScheduleItems, Action<DirectCostScheduleSpreadAllocationsItemViewModel[], OverheadCostScheduleItemFields, object> updateOverheadCallback);
    }
}
