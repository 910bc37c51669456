/*
 * Sends a batch of item-weighting changes for hidden direct cost schedule items in one service
 * call, with the requested item ids locked, and returns the reverse operation. The constructor
 * takes both the requests and their undo requests. The returned operation swaps them, so undoing
 * sends the undo requests and keeps the originals as its own undo list. When the service reports
 * failures, the failed items are alerted and their ids are removed from the undo list before the
 * reverse is built. An empty request list returns Stop without calling the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations
{
	public class UpdateHiddenCostScheduleItemItemWeightingOperation : ReversibleScheduleItemWithLockingOperation
	{
		public delegate UpdateHiddenCostScheduleItemItemWeightingOperation Factory(
			Guid lockScope,
			IReadOnlyList<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> requests,
			IEnumerable<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> undoRequests);

		private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
		private readonly Factory _updateOperationFactory;
		private readonly IReadOnlyList<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> _requests;
		/// <summary>
		/// A private list copy, so failed ids can be removed without changing the sequence the
		/// caller passed in.
		/// </summary>
		private readonly List<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> _undoRequests;

		public UpdateHiddenCostScheduleItemItemWeightingOperation(
			IClientEventBroker clientEventBroker,
			ILockManager lockManager,
			IDirectCostScheduleCommandService directCostScheduleCommandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> requests,
			IEnumerable<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> undoRequests)
			: base(clientEventBroker, lockManager, lockScope)
		{
			_directCostScheduleCommandService = directCostScheduleCommandService;
			_updateOperationFactory = updateOperationFactory;
			_requests = requests;
			_undoRequests = undoRequests.ToList();
		}

		protected override IReadOnlyCollection<Guid> IdsToLock => _requests
			.Select((r) => r.Id)
			.ToArray();

		/// <summary>
		/// Returns a fresh copy on each access, while UndoRequests is a read-only view of the live
		/// list and so reflects removals made during execution.
		/// </summary>
		public IReadOnlyList<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> Requests => _requests.ToList();

		public IReadOnlyList<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> UndoRequests => _undoRequests.AsReadOnly();

		protected override IReversibleOperation ExecuteWithLocks()
		{
			if (_requests.Any())
			{
				var updateRequest = new UpdateSpecificDirectCostScheduleItemItemWeightingRequest
				{
					ItemWeightingRequests = _requests.ToList()
				};

				UpdateDirectCostScheduleItemWeightingsResponse response =
					_directCostScheduleCommandService.UpdateItemWeightings(updateRequest);

				if (response.Success == false)
				{
					AlertUserOfErrors(response.FailedUpdatedItems);
					RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
				}

				// The arguments are swapped on purpose: the undo list becomes the next operation's
				// requests. A reverse is returned even after a partial failure, minus the failed
				// ids.
				return _updateOperationFactory(LockScope, _undoRequests, _requests);
			}

			return Stop;
		}

		private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
		{
			foreach (var failedUpdatedItem in failedItems)
			{
				// Removes every undo request carrying that id; an id with no undo request removes
				// nothing.
				_undoRequests.RemoveAll((i) => i.Id == failedUpdatedItem.Key);
			}
		}

		private static void AlertUserOfErrors(IDictionary<Guid, string[]> failedItems)
		{
			// Just alert up to the first 10 failures
			foreach (var failedItem in failedItems.Take(10))
			{
				// One alert per failed item, its messages joined by comma and newline, so ["a",
				// "b"] shows "Could not perform update.\na,\nb".
				Alert.OfError("Update Item", "Could not perform update.\n" + string.Join(",\n", failedItem.Value));
			}
		}
	}
}
