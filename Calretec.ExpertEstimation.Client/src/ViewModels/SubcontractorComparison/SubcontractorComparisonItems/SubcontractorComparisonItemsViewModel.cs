/*
 * Lets the user choose which direct cost schedule items belong to one subcontractor comparison,
 * and saves that choice. PopulateData builds _allItems, the full ordered list of selectable rows.
 * ShowItems then copies into the bound Items collection either all of those rows or, when the
 * show-selected filter is on, only the ticked ones. The select-all, deselect-all and filter
 * messages change the ticks or the filter and then call ShowItems again. Save, called directly or
 * through a save request, turns the ticked eligible rows into creation DTOs and sends them through
 * the command service. An items-updated message for this comparison rebuilds the list from the
 * providers.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorComparisonItems
{
    /// <summary>
    /// The items screen of one subcontractor comparison: every direct cost schedule item, ticked
    /// when the comparison compares it. Items of other comparisons are not offered. Saving sends
    /// the ticked items to the server as the comparison's items (kept items keep their quantities).
    /// </summary>
    [ViewId("0C38C75E-A7DA-41FC-ACB0-512C337085C1")]
    public class SubcontractorComparisonItemsViewModel : ViewModel,
        IHandle<SelectAllItemsClientMessage>,
        IHandle<DeselectAllItemsClientMessage>,
        IHandle<ShowSelectedItemsClientMessage>,
        IHandle<SubcontractorComparisonItemsUpdatedClientMessage>,
        IHandle<SaveClientRequest>
    {
        private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;
        /// <summary>
        /// Holds every row, whether visible or not; Items is only a filtered copy of it. Ticks on
        /// rows hidden by the filter are kept and are still saved.
        /// </summary>
        private SelectItemViewModel<DirectCostScheduleItemDataModel>[] _allItems = Array.Empty<SelectItemViewModel<DirectCostScheduleItemDataModel>>();
        /// <summary>
        /// When true, ShowItems shows only ticked rows. It is set only by the
        /// ShowSelectedItemsClientMessage handler.
        /// </summary>
        private bool _showSelectedItemsOnly;

        public SubcontractorComparisonItemsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonProvider subcontractorComparisonProvider, IDirectCostScheduleProvider directCostScheduleProvider,
            ISubcontractorComparisonCommandService subcontractorComparisonCommandService, Guid subcontractorComparisonId,
            IClipboardContext<SelectItemViewModel<DirectCostScheduleItemDataModel>, SubcontractorComparisonItemsClipboardModel> clipboardContext = null)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonProvider = subcontractorComparisonProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            SubcontractorComparisonId = subcontractorComparisonId;
            ClipboardContext = clipboardContext;
            ClipboardContext?.SetLockScope(LockScope);
            // If the comparison is not found, LockRecordId and DisplayName stay unset.
            if (subcontractorComparisonProvider.TryGetComparison(subcontractorComparisonId, out var comparison))
            {
                LockRecordId = comparison.ItemsLockRecordId;
                DisplayName = $"{comparison.Name} - Items";
            }
        }

        public Guid SubcontractorComparisonId { get; }

        public IClipboardContext<SelectItemViewModel<DirectCostScheduleItemDataModel>, SubcontractorComparisonItemsClipboardModel> ClipboardContext { get; }

        public BindableCollectionEx<SelectItemViewModel<DirectCostScheduleItemDataModel>> Items { get; } =
            new BindableCollectionEx<SelectItemViewModel<DirectCostScheduleItemDataModel>>();

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            ClipboardContext?.SetLockScope(lockScope);
        }

        public override void PopulateData()
        {
            // If the comparison no longer exists, the list is emptied and shown empty, and IsReady
            // is left as it was.
            if (!_subcontractorComparisonProvider.TryGetComparison(SubcontractorComparisonId, out var comparison))
            {
                _allItems = Array.Empty<SelectItemViewModel<DirectCostScheduleItemDataModel>>();
                ShowItems();
                return;
            }

            // Ids of the schedule items this comparison already compares; their rows start ticked.
            var comparedIds = comparison.Items.Select(item => item.CostScheduleItemId).ToHashSet();
            // An item is offered if this comparison has it or if no comparison claims it. For
            // example, with schedule items A, B and C, where this comparison has A and another
            // comparison has B, the rows are A (ticked) and C (unticked), ordered by line number.
            _allItems = _directCostScheduleProvider.Items
                .Where(item => comparedIds.Contains(item.Id)
                    || !_subcontractorComparisonProvider.TryGetComparisonByScheduleItemId(item.Id, out _))
                .OrderBy(item => item.LineNumber)
                .Select(item => new SelectItemViewModel<DirectCostScheduleItemDataModel>(item, comparedIds.Contains(item.Id)))
                .ToArray();
            ShowItems();
            IsReady = true;
        }

        /// <summary>
        /// Sends the ticked items as the comparison's items; an item the comparison already has
        /// keeps its quantity, a new one takes its schedule item's quantity.
        /// </summary>
        public void Save()
        {
            // Saving does nothing when the comparison can no longer be found.
            if (!_subcontractorComparisonProvider.TryGetComparison(SubcontractorComparisonId, out var comparison))
            {
                return;
            }

            // ToDictionary throws on a duplicate key, so this expects the comparison to hold each
            // schedule item at most once.
            var existingByScheduleItemId = comparison.Items.ToDictionary(item => item.CostScheduleItemId);
            // Only rows that are both ticked and eligible are sent. The label is the item number
            // and description joined by a space and trimmed: number "1.2" with description
            // "Concrete" gives "1.2 Concrete", and an empty number leaves no leading space.
            var items = _allItems
                .Where(item => item.IsSelected && item.IsEligible)
                .Select(item => existingByScheduleItemId.TryGetValue(item.Id, out var existing)
                    ? new SubcontractorComparisonCreationItemDto(item.Id, $"{item.Model.ItemNumber} {item.Model.Description}".Trim(),
                        existing.Quantity, existing.EstimatedQuantity, false)
                    : new SubcontractorComparisonCreationItemDto(item.Id, $"{item.Model.ItemNumber} {item.Model.Description}".Trim(),
                        item.Model.Quantity, item.Model.EstimatedQuantity, false))
                .ToArray();

            // The request carries the complete ticked set. A previously compared item that is now
            // unticked is simply absent from ComparisonItems.
            _subcontractorComparisonCommandService.UpdateComparisonItems(new UpdateComparisonItemsRequest
            {
                SubcontractorComparisonId = SubcontractorComparisonId,
                ComparisonItems = items
            });
        }

        public void Handle(SaveClientRequest message)
        {
            Save();
            // The request is marked handled after Save returns, including when Save returned early
            // because the comparison was missing.
            message.IsHandled = true;
        }

        public void Handle(SelectAllItemsClientMessage message) => SetAllSelected(true);

        public void Handle(DeselectAllItemsClientMessage message) => SetAllSelected(false);

        public void Handle(ShowSelectedItemsClientMessage message)
        {
            // The filter uses the ticks as they are at this moment. Ticking or unticking a row
            // afterwards does not refilter Items until ShowItems runs again.
            _showSelectedItemsOnly = message.ShowSelectedItems;
            ShowItems();
        }

        public void Handle(SubcontractorComparisonItemsUpdatedClientMessage message)
        {
            // Updates for other comparisons are ignored.
            if (message.SubcontractorComparisonId == SubcontractorComparisonId)
            {
                PopulateData();
            }
        }

        private void SetAllSelected(bool isSelected)
        {
            // Ineligible rows keep their tick state when all rows are selected or cleared.
            foreach (var item in _allItems.Where(item => item.IsEligible))
            {
                item.IsSelected = isSelected;
            }

            ShowItems();
        }

        private void ShowItems()
        {
            // Items is replaced as a whole rather than edited in place; with the filter off it
            // receives every row.
            Items.ReplaceWith(_allItems.Where(item => !_showSelectedItemsOnly || item.IsSelected).ToArray());
        }
    }
}
