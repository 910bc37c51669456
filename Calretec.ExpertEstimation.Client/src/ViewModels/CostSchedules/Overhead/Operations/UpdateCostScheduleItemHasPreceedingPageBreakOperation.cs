/*
 * Sends a batch of preceding-page-break updates for overhead cost schedule items under item locks.
 * It returns a reverse operation of the same class, made through the injected Factory with the
 * undo and request lists swapped. Failed items reported by the service are dropped from the undo
 * list before the reverse is built. When that pruning leaves no undo requests, it returns Stop
 * instead of a reverse operation with nothing to send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

public class UpdateCostScheduleItemHasPreceedingPageBreakOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
	private readonly Factory _updateOperationFactory;
	private readonly IReadOnlyList<UpdateOverheadCostScheduleItemPageBreakRequestDto> _requests;
	private readonly List<UpdateOverheadCostScheduleItemPageBreakRequestDto> _undoRequests;

	public UpdateCostScheduleItemHasPreceedingPageBreakOperation(
		IClientEventBroker clientEventBroker, 
		IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
		ILockManager lockManager,
		Factory updateOperationFactory,
		Guid lockScope,
		IReadOnlyList<UpdateOverheadCostScheduleItemPageBreakRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemPageBreakRequestDto> undoRequests) :
		base(clientEventBroker, lockManager, lockScope)
	{
		_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
		_updateOperationFactory = updateOperationFactory;
		_requests = requests;
		// Copied, so the removals in RemoveFailedItemsFromUndoRequests do not alter the sequence
		// the caller supplied.
		_undoRequests = undoRequests.ToList();
	}

	protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(i => i.Id).ToArray();

	protected override IReversibleOperation ExecuteWithLocks()
	{
		if (_requests.Any())
		{
			var response = _overheadCostScheduleCommandService.UpdatePageBreaks(new UpdateOverheadCostSchedulePageBreaksRequest
			{
				Requests = _requests.ToList()
			});
			
			if (!response.Success)
			{
				AlertUserOfErrors(response.FailedUpdatedItems);
				RemoveFailedItemsFromUndoRequests(response);

				// Example: with three requests, if all three fail the undo list is emptied and
				// execution stops here. If only one fails, the reverse operation restores the
				// other two.
				if (_undoRequests.None())
				{
					return Stop;
				}
			}
			
			// The factory arguments are (lockScope, requests, undoRequests), so the pruned undo
			// list becomes the reverse operation's requests and the full request list becomes its
			// undo requests.
			return _updateOperationFactory(LockScope, _undoRequests, _requests);
		}
		else
		{
			return Stop;
		}
	}
	
	private void RemoveFailedItemsFromUndoRequests(UpdateOverheadCostScheduleItemPageBreaksResponse response)
	{
		foreach (var failedUpdate in response.FailedUpdatedItems)
			_undoRequests.RemoveAll(i => i.Id == failedUpdate.Key);
	}

	public delegate UpdateCostScheduleItemHasPreceedingPageBreakOperation Factory(
		Guid lockScope,
		IReadOnlyList<UpdateOverheadCostScheduleItemPageBreakRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemPageBreakRequestDto> undoRequests);
}
