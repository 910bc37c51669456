/*
 * Sends a batch of page-break flag changes for direct cost schedule items to the command service.
 * It returns an operation of the same type that reverses the saved ones. Failed items are alerted
 * to the user and removed from the undo list. If the None check then finds that list empty, Stop
 * is returned instead of an inverse. Otherwise the factory builds the inverse with the request and
 * undo lists swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;

public class UpdateCostScheduleItemHasPreceedingPageBreakOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
	private readonly Factory _updateOperationFactory;
	private readonly IReadOnlyList<UpdateDirectCostScheduleItemPageBreakRequestDto> _requests;
	/// <summary>
	/// Copied into a List so failed items can be pruned without changing the caller's sequence.
	/// </summary>
	private readonly List<UpdateDirectCostScheduleItemPageBreakRequestDto> _undoRequests;

	public delegate UpdateCostScheduleItemHasPreceedingPageBreakOperation Factory (
		Guid lockScope,
		IReadOnlyList<UpdateDirectCostScheduleItemPageBreakRequestDto> requests,
		IEnumerable<UpdateDirectCostScheduleItemPageBreakRequestDto> undoRequests);

	/// <summary>
	/// Takes the command service before the lock manager, which differs from the parameter order of
	/// its sibling operations.
	/// </summary>
	public UpdateCostScheduleItemHasPreceedingPageBreakOperation (
		IClientEventBroker clientEventBroker,
		IDirectCostScheduleCommandService directCostScheduleCommandService,
		ILockManager lockManager,
		Factory updateOperationFactory,
		Guid lockScope,
		IReadOnlyList<UpdateDirectCostScheduleItemPageBreakRequestDto> requests,
		IEnumerable<UpdateDirectCostScheduleItemPageBreakRequestDto> undoRequests)
		: base (clientEventBroker, lockManager, lockScope)
	{
		_directCostScheduleCommandService = directCostScheduleCommandService;
		_updateOperationFactory = updateOperationFactory;
		_requests = requests;
		_undoRequests = undoRequests.ToList ();
	}

	/// <summary>
	/// One lock id per request, taken from the requests rather than from the undo list.
	/// </summary>
	protected override IReadOnlyCollection<Guid> IdsToLock => 
		_requests.Select (i => i.Id).ToArray ();

	protected override IReversibleOperation ExecuteWithLocks ()
	{
		// With an empty request list, no service call is made and Stop is returned.
		if (_requests.Any ())
		{
			// All page-break requests travel in one call, and per-item failures come back keyed by
			// item id.
			UpdateDirectCostScheduleItemPageBreaksResponse response = _directCostScheduleCommandService.UpdatePageBreaks (
				new UpdateDirectCostSchedulePageBreaksRequest
				{
					Requests = _requests.ToList ()
				});

			if (!response.Success)
			{
				AlertUserOfErrors (response.FailedUpdatedItems);
				// This takes the whole response, but it reads only FailedUpdatedItems from it.
				RemoveFailedItemsFromUndoRequest (response);

				if (_undoRequests.None ())
				{
					return Stop;
				}
			}

			// Example: requests set breaks on A and B, and the undo list clears both. If A fails,
			// the inverse only clears B, and it keeps both original requests as its own undo.
			return _updateOperationFactory (LockScope, _undoRequests, _requests);
		}

		return Stop;
	}

	/// <summary>
	/// Removes every undo entry whose id matches a failed key, so duplicates are removed too.
	/// </summary>
	private void RemoveFailedItemsFromUndoRequest (UpdateDirectCostScheduleItemPageBreaksResponse response)
	{
		foreach (KeyValuePair<Guid, string[]> failedUpdatedItem in response.FailedUpdatedItems)
		{
			_undoRequests.RemoveAll (i => i.Id == failedUpdatedItem.Key);
		}
	}
}
