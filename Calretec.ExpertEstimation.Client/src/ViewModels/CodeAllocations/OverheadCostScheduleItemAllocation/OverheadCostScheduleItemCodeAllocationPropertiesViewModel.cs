/*
 * Properties pane view model for allocating codes to a multi-item selection of overhead cost
 * schedule items. RefreshData fills a grid of the codes that every valid item is allocated to, and
 * its body runs through a throttle. Adding a code, removing selected codes and editing a
 * percentage each build a DTO and ask the client event broker for the operation handler of the
 * lock scope. That handler then executes an operation made by one of the injected factories. An
 * incoming ScheduleItemCodeAllocationViewModelsUpdatedClientMessage starts a refresh, so the grid
 * follows the changes those operations report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations.AddScheduleItemCodeAllocationOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations.RemoveScheduleItemCodeAllocationOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation.Operations.UpdateItemAllocationPercentageOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.OverheadScheduleAllocations;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation
{
    /// <summary>
    /// Items, ValidItems, IsReadOnly, LockScope, ClientEventBroker and SignalRefresh come from the
    /// base type and are used here without being redefined.
    /// </summary>
    [Privilege(
        typeof(EditOverheadCostAllocationsPrivilege)
    )]
    [MinimumProductEdition(Editions.PerformanceCostManagement)]
    public sealed class OverheadCostScheduleItemCodeAllocationPropertiesViewModel
        : CodeAllocationPropertiesPaneViewModelBase<OverheadCostScheduleItemForAllocationViewModel>,
        IHandle<ScheduleItemCodeAllocationViewModelsUpdatedClientMessage>, IHaveLookupEdit
    {
        /// <summary>
        /// The delegate supplies only lockScope, codeSetId and codeSetDataModel; the operation
        /// factories, lookup and options factories and event broker in the constructor are not part
        /// of it.
        /// </summary>
        public delegate OverheadCostScheduleItemCodeAllocationPropertiesViewModel Factory(
            Guid lockScope, Guid codeSetId,
            CodeSetDataModel codeSetDataModel);

        private readonly AddScheduleItemCodeAllocationOperation.Factory
            _addItemOperationFactory;

        private readonly RemoveScheduleItemCodeAllocationOperation.Factory
            _removeItemOperationFactory;

        private readonly UpdateItemAllocationPercentageOperation.Factory
            _updateItemOperationFactory;

        /// <summary>
        /// Grid rows, rebuilt from scratch on each refresh, one per code shared by all valid items.
        /// </summary>
        private readonly BindableCollectionEx<PartialCodeAllocationViewModel>
            _displayedAllocations = new BindableCollectionEx<PartialCodeAllocationViewModel>(true);

        /// <summary>
        /// Rows currently selected in the grid; RemoveAllocation acts on exactly these codes.
        /// </summary>
        private readonly BindableCollectionEx<PartialCodeAllocationViewModel>
            _selectedAllocations = new BindableCollectionEx<PartialCodeAllocationViewModel>(true);

        /// <summary>
        /// RefreshData passes its whole body to Limit, so calls that arrive close together go
        /// through this throttle rather than rebuilding the grid directly.
        /// </summary>
        private readonly Throttle _refreshDataThrottle = new Throttle(0, 1500);

        /// <summary>
        /// Set in BeginningEdit and cast to decimal in CellEditEnded as the old value. The
        /// comparison there only means something when the same row's edit started here.
        /// </summary>
        private object _lastBeginEditValue;
        private CodeLookupItemViewModel _selectedCodeForAllocation;

        public OverheadCostScheduleItemCodeAllocationPropertiesViewModel(
            AddScheduleItemCodeAllocationOperation.Factory addItemOperationFactory,
            RemoveScheduleItemCodeAllocationOperation.Factory removeItemOperationFactory,
            UpdateItemAllocationPercentageOperation.Factory updateItemOperationFactory,
            Guid lockScope, CodeLookupViewModel.Factory codeLookupViewModelFactory,
            UserOptionsViewModel.Factory userOptionsViewModelFactory,
            IClientEventBroker clientEventBroker, CodeSetDataModel codeSetDataModel,
            Guid codeSetId
        ) : base(lockScope, clientEventBroker, codeSetId)
        {
            _addItemOperationFactory = addItemOperationFactory;
            _removeItemOperationFactory = removeItemOperationFactory;
            _updateItemOperationFactory = updateItemOperationFactory;

            CodeLookupViewModel = codeLookupViewModelFactory(codeSetId, true);
            UserOptions = userOptionsViewModelFactory();

            // CanRemove depends on whether the selection has any rows, so the binding is refreshed
            // on every collection change.
            SelectedAllocations.CollectionChanged += (sender, args) => { NotifyOfPropertyChange(() => CanRemove); };
            _codeSetDataModel = codeSetDataModel;
        }

        public BindableCollectionEx<PartialCodeAllocationViewModel> SelectedAllocations
        {
            get { return _selectedAllocations; }
        }

        public BindableCollectionEx<PartialCodeAllocationViewModel> DisplayedAllocations
        {
            get { return _displayedAllocations; }
        }

        public CodeLookupViewModel CodeLookupViewModel { get; }

        /// <summary>
        /// False when no code is picked or when the picked code is an AdministrationOverheadCost
        /// code, which cannot be added here.
        /// </summary>
        public bool IsSelectedCodeForAllocationValid
        {
            get
            {
                return _selectedCodeForAllocation != null &&
                       _selectedCodeForAllocation.CodeType != CodeType.AdministrationOverheadCost;
            }
        }

        public bool CanAdd
        {
            get { return !IsReadOnly && IsSelectedCodeForAllocationValid; }
        }

        public bool CanRemove
        {
            get { return !IsReadOnly && SelectedAllocations.Any(); }
        }

        public CodeLookupItemViewModel SelectedCodeForAllocation
        {
            get { return _selectedCodeForAllocation; }
            // The equality check skips notifications when the same lookup item is set again.
            // CanAdd is re-raised because it depends on this value.
            set
            {
                if (_selectedCodeForAllocation == value) return;
                _selectedCodeForAllocation = value;
                NotifyOfPropertyChange(nameof(IsSelectedCodeForAllocationValid));
                NotifyOfPropertyChange(nameof(CanAdd));
                NotifyOfPropertyChange(() => SelectedCodeForAllocation);

                NotifyOfPropertyChange(() => IsSelectedCodeForAllocationValid);
                NotifyOfPropertyChange(() => CanAdd);
            }
        }

        /// <summary>
        /// Requires at least one valid item on top of the base rule, so the add and remove actions
        /// do nothing for an empty or all-invalid selection.
        /// </summary>
        public override bool CanEdit
        {
            get { return base.CanEdit && ValidItems.Any(); }
        }

        public void AddAllocation()
        {
            if (!CanEdit) return;

            var itemAllocation = new Dictionary<Guid, decimal>();

            // The remainder is 1 minus the sum of displayed percentages, and DisplayedAllocations
            // does not change inside the loop, so every item gets the same value. Example: rows of
            // 0.25 and 0.5 give 0.25 per item. Codes allocated to only some items are not
            // displayed and so do not reduce this remainder.
            foreach (var item in ValidItems)
            {
                var unrestrictedPercentageRemainder =
                    1m - DisplayedAllocations.Sum(a => a.AllocatedPercentage);

                itemAllocation.Add(item.Id, unrestrictedPercentageRemainder);
            }

            var dto = new AddOverheadCostScheduleAllocationsDto
            {
                CodeId = SelectedCodeForAllocation.Id,
                CodeSetId = SelectedCodeForAllocation.CodeSetId,
                ItemAllocations = itemAllocation
            };

            // OperationHandler is read right after publishing, so the code expects the published
            // request to have been given a handler by then.
            var operationHandlerRequest = new OperationHandlerClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(operationHandlerRequest);

            operationHandlerRequest.OperationHandler.Execute(
                _addItemOperationFactory(LockScope, dto));
        }

        public void RemoveAllocation()
        {
            if (!CanEdit) return;

            var removeAllocationsByCodeDtos = new List<RemoveOverheadCostScheduleAllocationsDto>();

            // One DTO per selected code, each naming every valid item, so the removal covers the
            // whole selection. Example: two selected codes and three items give two DTOs of three
            // ids each.
            foreach (var allocation in SelectedAllocations)
            {
                removeAllocationsByCodeDtos.Add(
                    new RemoveOverheadCostScheduleAllocationsDto
                    {
                        CodeId = allocation.Code.Id,
                        CodeSetId = allocation.Code.CodeSetId,
                        ItemsToRemove = ValidItems.Select(i => i.Id).ToList()
                    });
            }

            var operationHandlerRequest = new OperationHandlerClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(operationHandlerRequest);

            operationHandlerRequest.OperationHandler.Execute(
                _removeItemOperationFactory(
                    LockScope,
                    removeAllocationsByCodeDtos.ToArray()
                )
            );
        }

        protected override void RefreshData()
        {
            _refreshDataThrottle.Limit(() =>
            {
                DisplayedAllocations.Clear();

                // With no valid items the grid stays empty and the method returns before the
                // CanEdit notification below.
                if (!ValidItems.Any()) return;

                var commonCodeAllocations = ValidItems
                    .First().CodeAllocations.Keys;

                // Starts from the first item's code keys and intersects each later item's keys.
                // Example: item A has codes {X, Y} and item B has {Y, Z}, so only Y is shown.
                commonCodeAllocations = ValidItems
                    .Skip(1)
                    .Aggregate(commonCodeAllocations, (current, item) =>
                        current.Intersect(item.CodeAllocations.Keys));

                var commonAllocations = commonCodeAllocations
                    .ToDictionary(key => key, key => ValidItems.SameOrNull(i => i.CodeAllocations[key]));

                // Where SameOrNull yields null for a code, the row shows 0 instead of a
                // percentage.
                DisplayedAllocations.AddRange(
                    commonAllocations
                        .Select(ca => new PartialCodeAllocationViewModel(ca.Key, ca.Value ?? 0m, _codeSetDataModel)));

                // ValidItems may have changed, so CanEdit, which depends on it, is raised again.
                NotifyOfPropertyChange(nameof(CanEdit));
            });
        }

        /// <summary>
        /// In read-only mode the editor is cancelled before it opens. For rows that are not
        /// allocation rows, the captured value is left as it was.
        /// </summary>
        public void BeginningEdit(ShowingEditorEventArgs e)
        {
            if (IsReadOnly)
            {
                e.Cancel = true;

                return;
            }

            if (!(e.Row is PartialCodeAllocationViewModel))
            {
                return;
            }

            _lastBeginEditValue = e.Value;
        }

        /// <summary>
        /// Caliburn coroutine that yields no results; its body runs only when the caller enumerates
        /// it. Only AllocatedPercentage edits that change the value send an update.
        /// </summary>
        public IEnumerable<IResult> CellEditEnded(EditorEventArgs e)
        {
            if (!(e.Row is PartialCodeAllocationViewModel partialAllocation)) yield break;

            if (e.Column.FieldName != nameof(PartialCodeAllocationViewModel.AllocatedPercentage)) yield break;

            var oldValue = (decimal) _lastBeginEditValue;
            var newValue = (decimal) e.Value;
            if (oldValue == newValue) yield break;

            var dto = new UpdateOverheadCostScheduleAllocatedPercentageDto
            {
                CodeId = partialAllocation.Code.Id,
                CodeSetId = partialAllocation.Code.CodeSetId,
                ItemAllocations = Items.ToDictionary(i => i.Id, _ => newValue)
            };

            var operationHandlerRequest = new OperationHandlerClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(operationHandlerRequest);

            operationHandlerRequest.OperationHandler.Execute(
                _updateItemOperationFactory(
                    LockScope,
                    dto
                )
            );
        }

        /// <summary>
        /// Any reported allocation change reloads the grid through the base refresh path instead of
        /// patching rows here.
        /// </summary>
        public void Handle(
            ScheduleItemCodeAllocationViewModelsUpdatedClientMessage clientMessage)
        {
            SignalRefresh();
        }

        /// <summary>
        /// Validity is whatever CanAllocateTo reports for the item; ValidItems and CanEdit in this
        /// class rely on it.
        /// </summary>
        protected override bool ItemIsValid(OverheadCostScheduleItemForAllocationViewModel item)
        {
            return item.CanAllocateTo();
        }

        private readonly CodeSetDataModel _codeSetDataModel;
        public UserOptionsViewModel UserOptions { get; }
    }
}
