/*
 * Sends a batch of estimated-quantity changes for direct cost schedule items to the command
 * service. If any change was saved, it returns a new operation of the same type that reverses
 * them. The lock set is the ids of the requests. Items the service reports as failed are shown to
 * the user and dropped from the undo list, so only saved changes are reverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;

public class UpdateCostScheduleItemEstimatedQuantityOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
	private readonly Factory _updateOperationFactory;
	/// <summary>
	/// Changes to apply now. The caller's list is kept as given, not copied.
	/// </summary>
	private readonly IReadOnlyList<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> _requests;
	/// <summary>
	/// Values that restore each item. They are copied into a List so failed items can be removed
	/// without touching the caller's sequence.
	/// </summary>
	private readonly List<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> _undoRequests;

	public delegate UpdateCostScheduleItemEstimatedQuantityOperation Factory (
		Guid lockScope,
		IReadOnlyList<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> requests,
		IEnumerable<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> undoRequests);

	public UpdateCostScheduleItemEstimatedQuantityOperation (
		IClientEventBroker clientEventBroker,
		ILockManager lockManager,
		IDirectCostScheduleCommandService directCostScheduleCommandService,
		Factory updateOperationFactory,
		Guid lockScope,
		IReadOnlyList<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> requests,
		IEnumerable<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> undoRequests)
		: base (clientEventBroker, lockManager, lockScope)
	{
		_directCostScheduleCommandService = directCostScheduleCommandService;
		_updateOperationFactory = updateOperationFactory;
		_requests = requests;
		_undoRequests = undoRequests.ToList ();
	}

	/// <summary>
	/// Returns a fresh list on each read, so callers cannot alter the requests held here.
	/// </summary>
	public IReadOnlyList<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> Requests => _requests.ToList ();

	/// <summary>
	/// A read-only view over the live undo list, so it reflects removals made after a failed save.
	/// </summary>
	public IReadOnlyList<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> UndoRequests => _undoRequests.AsReadOnly ();

	protected override IReadOnlyCollection<Guid> IdsToLock => 
		_requests.Select (r => r.Id).ToArray ();

	protected override IReversibleOperation ExecuteWithLocks ()
	{
		// With an empty request list, no service call is made and Stop is returned instead of an
		// inverse operation.
		if (_requests.Any ())
		{
			// All requests go in one call, and failures are reported per item in
			// FailedUpdatedItems, keyed by item id.
			UpdateDirectCostScheduleEstimatedQuantitiesResponse response = _directCostScheduleCommandService.UpdateEstimatedQuantities (
				new UpdateDirectCostScheduleEstimatedQuantityRequest
				{
					UpdateEstimatedQuantityRequests = _requests.ToList ()
				});

			if (!response.Success)
			{
				AlertUserOfErrors (response.FailedUpdatedItems);

				RemoveFailedItemsFromUndoRequest (response.FailedUpdatedItems);

				// When no item saved there is nothing to undo.
				if (!_undoRequests.Any ())
				{
					return Stop;
				}
			}

			// The arguments are swapped so the returned operation applies the undo values and
			// keeps these requests as its own undo. Example: requests A=5 and B=7, undo A=3 and
			// B=4, and B fails. The returned operation then sets only A=3, and would later re-send
			// A=5 and B=7.
			return _updateOperationFactory (LockScope, _undoRequests, _requests);
		}

		return Stop;
	}

	private void RemoveFailedItemsFromUndoRequest (IDictionary<Guid, string[]> failedItems)
	{
		foreach (KeyValuePair<Guid, string[]> failedUpdatedItem in failedItems)
		{
			_undoRequests.RemoveAll (i => i.Id == failedUpdatedItem.Key);
		}
	}
}
