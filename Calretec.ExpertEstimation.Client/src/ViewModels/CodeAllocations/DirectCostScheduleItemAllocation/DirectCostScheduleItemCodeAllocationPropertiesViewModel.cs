/*
 * Shows and edits the direct-cost code allocations that a multi-selection of schedule items has in
 * common, as a properties pane with a grid. RefreshData intersects the allocations of every item
 * in Items and shows the result in DisplayedAllocations. Add, remove and grid cell edits each
 * build a DTO, publish an OperationHandlerClientRequest on the client event broker, and run the
 * matching operation through the handler the request returns. BeginningEdit must run before
 * CellEditEnded, because it stores the value that the update methods compare against. An
 * allocations-updated message triggers SignalRefresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.AddScheduleItemCodeAllocationOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.RemoveScheduleItemCodeAllocationOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.UpdateItemAllocationPercentageOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation.Operations.UpdateItemAllocationTypeOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.DirectScheduleAllocations;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.DirectCostScheduleItemAllocation
{
	[MinimumProductEdition(Editions.CSE)]
	[Privilege(typeof(EditDirectCostAllocationsPrivilege))]
	public sealed class
		DirectCostScheduleItemCodeAllocationPropertiesViewModel : CodeAllocationPropertiesPaneViewModelBase
			<DirectCostScheduleItemForAllocationViewModel>,
			IHandle<ScheduleItemCodeAllocationViewModelsUpdatedClientMessage>
	{
		/// <summary>
		/// Callers supply only the lock scope, code set id and code set data model; the other
		/// constructor arguments are not part of this delegate.
		/// </summary>
		public delegate DirectCostScheduleItemCodeAllocationPropertiesViewModel Factory(Guid lockScope, Guid codeSetId,
			CodeSetDataModel codeSetDataModel);

		private readonly AddScheduleItemCodeAllocationOperation.Factory _addItemOperationFactory;
		private readonly RemoveScheduleItemCodeAllocationOperation.Factory _removeItemOperationFactory;

		private readonly UpdateItemAllocationPercentageOperation.Factory _updateItemAllocationPercentageOperationFactory;
		private readonly UpdateItemAllocationTypeOperation.Factory _updateItemAllocationTypeOperationFactory;

		/// <summary>
		/// Grid rows: one per allocation found on every item, rebuilt on each RefreshData.
		/// </summary>
		private readonly BindableCollectionEx<DirectCostScheduleItemPropertiesAllocationViewModel> _displayedAllocations =
			new BindableCollectionEx<DirectCostScheduleItemPropertiesAllocationViewModel>(true);

		/// <summary>
		/// RefreshData runs its whole body through this throttle's Limit.
		/// </summary>
		private readonly Utils.Throttle _refreshDataThrottle = new Utils.Throttle();
		private readonly CodeSetDataModel _codeSetDataModel;

		/// <summary>
		/// Rows selected in the grid; RemoveAllocation works from these.
		/// </summary>
		private readonly BindableCollectionEx<DirectCostScheduleItemPropertiesAllocationViewModel>
			_selectedAllocations =
				new(true);

		/// <summary>
		/// Cell value captured in BeginningEdit; the update methods cast it to decimal or
		/// CodeAllocationType and use it to find allocations on other items that still hold the old
		/// value.
		/// </summary>
		private object _lastBeginEditValue;
		private CodeLookupItemViewModel _selectedCodeForAllocation;

		public DirectCostScheduleItemCodeAllocationPropertiesViewModel(AddScheduleItemCodeAllocationOperation.Factory
				addItemOperationFactory, RemoveScheduleItemCodeAllocationOperation.Factory removeItemOperationFactory,
			UpdateItemAllocationPercentageOperation.Factory updateItemAllocationPercentageOperationFactory,
			UpdateItemAllocationTypeOperation.Factory updateItemAllocationTypeOperationFactory,
			UserOptionsViewModel.Factory userOptionsViewModelFactory, Guid lockScope,
			CodeLookupViewModel.Factory codeLookupViewModelFactory, IClientEventBroker clientEventBroker,
			CodeSetDataModel codeSetDataModel, Guid codeSetId)
			: base(lockScope, clientEventBroker, codeSetId)
		{
			_addItemOperationFactory = addItemOperationFactory;
			_removeItemOperationFactory = removeItemOperationFactory;
			_updateItemAllocationPercentageOperationFactory = updateItemAllocationPercentageOperationFactory;
			_updateItemAllocationTypeOperationFactory = updateItemAllocationTypeOperationFactory;

			CodeLookupViewModel = codeLookupViewModelFactory(codeSetId, true);
			// CanRemove depends on whether anything is selected, so each selection change
			// re-raises it.
			_selectedAllocations.CollectionChanged += (_, _) => NotifyOfPropertyChange(() => CanRemove);
			UserOptions = userOptionsViewModelFactory();
			_codeSetDataModel = codeSetDataModel;
		}

		public CodeLookupViewModel CodeLookupViewModel { get; }
		/// <summary>
		/// Null means no code has been picked, and account codes cannot be allocated.
		/// </summary>
		public bool IsSelectedCodeForAllocationValid => _selectedCodeForAllocation != null && _selectedCodeForAllocation.CodeType != CodeType.AccountCode;
		public bool CanAdd => !IsReadOnly && IsSelectedCodeForAllocationValid;
		public bool CanRemove => !IsReadOnly && _selectedAllocations.Any();
		public UserOptionsViewModel UserOptions { get; }

		public BindableCollectionEx<DirectCostScheduleItemPropertiesAllocationViewModel> SelectedAllocations =>
			_selectedAllocations;

		public BindableCollectionEx<DirectCostScheduleItemPropertiesAllocationViewModel> DisplayedAllocations =>
			_displayedAllocations;

		public CodeLookupItemViewModel SelectedCodeForAllocation
		{
			get => _selectedCodeForAllocation;
			set
			{
				if (_selectedCodeForAllocation == value) return;
				_selectedCodeForAllocation = value;
				NotifyOfPropertyChange(() => IsSelectedCodeForAllocationValid);
				NotifyOfPropertyChange(() => CanAdd);
				NotifyOfPropertyChange(() => SelectedCodeForAllocation);
				NotifyOfPropertyChange(() => IsSelectedCodeForAllocationValid);
				NotifyOfPropertyChange(() => CanAdd);
			}
		}

		/// <summary>
		/// Besides the base conditions, editing needs at least one item that passes ItemIsValid.
		/// </summary>
		public override bool CanEdit => base.CanEdit && ValidItems.Any();

		public void AddAllocation()
		{
			if (!CanEdit) return;

			// Percentages are fractions of 1, so this is what remains unallocated, e.g. rows at
			// 0.25 and 0.5 leave 0.25; if the rows sum to 1 or more, the value is clamped to 0
			// below.
			var allocatedAmount = 1m - DisplayedAllocations.Sum(a => a.AllocatedPercentage);

			// Each valid item gets the same remaining percentage with type CostAndIncome.
			var addAllocationsDto = new AddDirectScheduleAllocationsDto
			{
				CodeId = SelectedCodeForAllocation.Id,
				CodeSetId = SelectedCodeForAllocation.CodeSetId,
				DirectScheduleItemAllocations = ValidItems.Select(scheduleItem =>
					new Dtos.Codes.AddDirectScheduleAllocationDto
					{
						ScheduleItemId = scheduleItem.Id,
						AllocatedPercentage = allocatedAmount > 0 ? allocatedAmount : 0,
						AllocationType = CodeAllocationType.CostAndIncome
					}).ToArray()
			};

			// OperationHandler is read right after publishing, so a subscriber must fill it in
			// while the request is being published.
			var operationHandlerClientRequest = new OperationHandlerClientRequest(LockScope);
			ClientEventBroker.PublishClientRequest(operationHandlerClientRequest, true);
			operationHandlerClientRequest.OperationHandler.Execute(_addItemOperationFactory(LockScope,
				addAllocationsDto));
		}

		public void RemoveAllocation()
		{
			if (!CanEdit) return;

			// For each code, collects the ids of every allocation on every valid item that matches
			// a selected row by code, type and percentage. The set drops duplicate ids.
			var allocationIdsToRemovePerCode = new Dictionary<Guid, HashSet<Guid>>();
			foreach (var alloc in _selectedAllocations)
				allocationIdsToRemovePerCode
					.GetOrAdd(alloc.CodeId, id => new HashSet<Guid>())
					.AddRange(ValidItems
						.SelectMany(item => item.Allocations
							.Where(a => SimilarAllocationCheck(alloc, a))
							.Select(allocation => allocation.Id)));

			// One remove DTO per distinct code. Each selected row's code was added as a key above,
			// so the dictionary lookup finds it.
			var removeScheduleItemCodeAllocationDtos = _selectedAllocations
				.Select(a => a.CodeId)
				.Distinct()
				.Select(codeId => new RemoveDirectScheduleAllocationsDto
				{
					CodeSetId = CodeSetId,
					CodeId = codeId,
					AllocationIdsToRemove = allocationIdsToRemovePerCode[codeId].ToArray()
				}).ToArray();

			var operationHandlerClientRequest = new OperationHandlerClientRequest(LockScope);
			ClientEventBroker.PublishClientRequest(operationHandlerClientRequest, true);
			operationHandlerClientRequest.OperationHandler.Execute(_removeItemOperationFactory(LockScope,
				removeScheduleItemCodeAllocationDtos));
		}

		protected override void RefreshData()
		{
			_refreshDataThrottle.Limit(() =>
			{
				// Nothing is shown if there are no items or the first item's allocations are not
				// loaded.
				if (Items.FirstOrDefault()?.Allocations == null)
					return;

				if (!ValidItems.Any()) return;

				// Lets each common allocation be paired with its code model; an id missing from
				// the lookup leaves code null in TryGetValue below.
				Dictionary<Guid, CodeDataModel> codesById =
					CodeLookupViewModel.Items.ToDictionaryWithCapacity(lookupItem => lookupItem.Id,
						lookupItem => lookupItem.Model);

				// Starts from the first item's allocations and, for each later item, keeps only
				// those that item also has with the same code, type and percentage. For example,
				// (code X, 0.5, CostAndIncome) on both items is kept, but it is dropped if the
				// second item has X at 0.4. Row ids come from the first item's allocations.
				var commonAllocations = Items.Skip(1).Aggregate(Items.FirstOrDefault()?.Allocations,
						(current, item) => current
							.Where(c => item.Allocations.Any(a => SimilarAllocationCheck(c, a))).ToList()
					)
					.Select(a =>
					{
						codesById.TryGetValue(a.CodeId, out CodeDataModel code);
						return new DirectCostScheduleItemPropertiesAllocationViewModel(a.Id, code, a.AllocatedPercentage,
							a.AllocationType, _codeSetDataModel);
					});

				// The whole replacement happens inside UpdateThenRefresh.
				DisplayedAllocations.UpdateThenRefresh(allocations =>
				{
					allocations.ReplaceWith(commonAllocations);
				});

				// CanEdit depends on ValidItems, which may have changed with the new items.
				NotifyOfPropertyChange(() => CanEdit);
			});
		}

		/// <summary>
		/// Read-only panes cancel the editor. Otherwise the starting value is stored for
		/// CellEditEnded.
		/// </summary>
		public void BeginningEdit(ShowingEditorEventArgs e)
		{
			if (IsReadOnly)
			{
				e.Cancel = true;
				return;
			}

			if (e.Row is not DirectCostScheduleItemPropertiesAllocationViewModel) return;
			_lastBeginEditValue = e.Value;
		}

		/// <summary>
		/// Caliburn coroutine that routes the edit by column name; other columns yield a single
		/// null result.
		/// </summary>
		public IEnumerable<IResult> CellEditEnded(EditorEventArgs e)
		{
			if (e.Row is not DirectCostScheduleItemPropertiesAllocationViewModel item) yield break;

			switch (e.Column.FieldName)
			{
				case nameof(DirectCostScheduleItemPropertiesAllocationViewModel
					.AllocatedPercentage):
					UpdateSelectedAllocationPercentages(item);
					break;
				case nameof(DirectCostScheduleItemPropertiesAllocationViewModel.AllocationType):
					UpdateSelectedAllocationTypes(item);
					break;
				default:
					yield return null;
					break;
			}
		}

		private void UpdateSelectedAllocationPercentages(DirectCostScheduleItemPropertiesAllocationViewModel item)
		{
			// The edited row already holds the new value, so the old one has to come from
			// BeginningEdit.
			var previousValue = (decimal)_lastBeginEditValue;
			var newValue = item.AllocatedPercentage;

			if (previousValue == newValue) return;

			// Updates the edited row's own id, plus, for each item, the first allocation with the
			// same code and type that still has the previous percentage. Every collected id gets
			// the new value.
			var allocationIdsToBeUpdated = new HashSet<Guid> { item.Id };
			var similarAllocations = Items.Where(i =>
				i.Allocations.Any(a => SimilarAllocationCheck(item, a, previousValue)));

			if (similarAllocations.Any())
				allocationIdsToBeUpdated.AddRange(similarAllocations.Select(i => i.Allocations
					.First(a => SimilarAllocationCheck(item, a, previousValue))
					.Id));

			var updateScheduleItemCodeAllocationPercentageDto = new UpdateDirectScheduleAllocationPercentagesDto
			{
				CodeId = item.CodeId,
				CodeSetId = item.CodeSetId,
				AllocatedPercentagesByAllocationId =
					allocationIdsToBeUpdated.ToDictionary(k => k, _ => newValue)
			};

			var operationHandlerClientRequest = new OperationHandlerClientRequest(LockScope);
			ClientEventBroker.PublishClientRequest(operationHandlerClientRequest, true);
			operationHandlerClientRequest.OperationHandler.Execute(_updateItemAllocationPercentageOperationFactory(
				LockScope,
				updateScheduleItemCodeAllocationPercentageDto));
		}

		/// <summary>
		/// Matches on code, type and percentage. The optional arguments replace the baseline's type
		/// or percentage, so an edited row can be matched by its value from before the edit.
		/// </summary>
		private static bool SimilarAllocationCheck(IDirectScheduleItemAllocation baselineItem, IDirectScheduleItemAllocation itemToCheck, decimal? allocatedPercentageValueToCheckAgainst = null, CodeAllocationType? codeAllocationTypeToCheckAgainst = null)
		{
			return itemToCheck.CodeId == baselineItem.CodeId &&
			       itemToCheck.AllocationType == (codeAllocationTypeToCheckAgainst ?? baselineItem.AllocationType) &&
			       itemToCheck.AllocatedPercentage == (allocatedPercentageValueToCheckAgainst ??
			                                           baselineItem.AllocatedPercentage);
		}

		private void UpdateSelectedAllocationTypes(DirectCostScheduleItemPropertiesAllocationViewModel item)
		{
			// Same as the percentage update, except allocations are matched by their previous type
			// instead of their previous percentage.
			var previousValue = (CodeAllocationType)_lastBeginEditValue;
			var newValue = item.AllocationType;

			if (previousValue == newValue) return;

			var allocationIdsToBeUpdated = new HashSet<Guid> { item.Id };
			var similarAllocations = Items.Where(i =>
				i.Allocations.Any(a => SimilarAllocationCheck(item, a, codeAllocationTypeToCheckAgainst: previousValue)));

			if (similarAllocations.Any())
				allocationIdsToBeUpdated.AddRange(similarAllocations.Select(i => i.Allocations
					.First(a => SimilarAllocationCheck(item, a, codeAllocationTypeToCheckAgainst: previousValue)).Id));

			var updateScheduleItemCodeAllocationTypeDto = new UpdateDirectScheduleAllocationTypesDto
			{
				CodeId = item.CodeId,
				CodeSetId = item.CodeSetId,
				AllocationTypesByAllocationId =
					allocationIdsToBeUpdated.ToDictionary(k => k, _ => newValue)
			};

			var operationHandlerClientRequest = new OperationHandlerClientRequest(LockScope);
			ClientEventBroker.PublishClientRequest(operationHandlerClientRequest, true);
			operationHandlerClientRequest.OperationHandler.Execute(_updateItemAllocationTypeOperationFactory(LockScope,
				updateScheduleItemCodeAllocationTypeDto));
		}

		/// <summary>
		/// Any change to schedule-item allocations recomputes the common rows.
		/// </summary>
		public void Handle(ScheduleItemCodeAllocationViewModelsUpdatedClientMessage clientMessage)
		{
			SignalRefresh();
		}

		/// <summary>
		/// Items that fail CanAllocateTo are excluded from adding, removing and editing.
		/// </summary>
		protected override bool ItemIsValid(DirectCostScheduleItemForAllocationViewModel item)
		{
			return CanAllocateToCheck.CanAllocateTo(item);
		}
	}
}
