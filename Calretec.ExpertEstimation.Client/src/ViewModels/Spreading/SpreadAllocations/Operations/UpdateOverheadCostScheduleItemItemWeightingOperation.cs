/*
 * Applies a batch of item weighting changes to overhead cost schedule items as an undoable step.
 * Each instance is made through the Factory delegate from a lock scope, the requests to apply and
 * the requests that revert them. ExecuteWithLocks sends every request in one service call and
 * alerts on failed items. It then strips those items from the undo list and returns a new
 * operation with the two lists swapped, so running it reverts this one and yields a redo in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations
{
	public class UpdateOverheadCostScheduleItemItemWeightingOperation : ReversibleScheduleItemWithLockingOperation
	{
		private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;

		private readonly Factory _updateOperationFactory;
		private readonly IReadOnlyList<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> _requests;
		/// <summary>
		/// Mutable copy of the undo requests, because failed ids are removed from it after the
		/// call.
		/// </summary>
		private readonly List<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> _undoRequests;

		public UpdateOverheadCostScheduleItemItemWeightingOperation(
			IClientEventBroker clientEventBroker,
			ILockManager lockManager,
			IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> requests,
			IEnumerable<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> undoRequests)
			: base(clientEventBroker, lockManager, lockScope)
		{
			_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
			_updateOperationFactory = updateOperationFactory;
			_requests = requests;
			_undoRequests = undoRequests.ToList();
		}

		/// <summary>
		/// Yields one id per request, duplicates included.
		/// </summary>
		protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

		/// <summary>
		/// Returns a new copy per read, whereas UndoRequests is a live read-only view that shows
		/// later removals.
		/// </summary>
		public IReadOnlyList<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> Requests => _requests.ToList();
		public IReadOnlyList<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> UndoRequests => _undoRequests.AsReadOnly();

		protected override IReversibleOperation ExecuteWithLocks()
		{
			// An empty batch sends nothing and returns the base's Stop value.
			if (_requests.Any())
			{
				var response = _overheadCostScheduleCommandService.UpdateItemWeightings(new UpdateSpecificOverheadCostScheduleItemItemWeightingRequest
				{
					ItemWeightingRequests = _requests.ToList()
				});
				// Failed items leave the undo list, so the returned operation reverts only
				// weightings that were applied.
				if (!response.Success)
				{
					AlertUserOfErrors(response.FailedUpdatedItems);
					RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
				}
				// We construct a undo operation with the same failed items removed
				return _updateOperationFactory(LockScope, _undoRequests, _requests);
			}
			return ReversibleOperationBase.Stop;
		}

		private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
		{
			foreach (var failedUpdatedItem in failedItems)
			{
				// Removes every undo entry whose id matches a failed key.
				_undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
			}
		}

		/// <summary>
		/// Raises at most ten alerts, one per failed item, in dictionary enumeration order.
		/// </summary>
		private static void AlertUserOfErrors(IDictionary<Guid, string[]> failedItems)
		{
			foreach (var error in failedItems.Take(10))
			{
				// Only the first 10 failed items are shown to the user,
				// just so user aren't bombarded.
				Alert.OfError("Update Item", "Could not perform update.\n" + string.Join(",\n", error.Value));
			}
		}

		/// <summary>
		/// Creates an instance from the lock scope and the two lists, which ExecuteWithLocks passes
		/// swapped to build the reverse step.
		/// </summary>
		public delegate UpdateOverheadCostScheduleItemItemWeightingOperation Factory(
			Guid lockScope,
			IReadOnlyList<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> requests,
			IEnumerable<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> undoRequests);
	}
}
