/*
 * Sends a batch of excluded-from-project changes for direct cost schedule items to the command
 * service. It returns an operation of the same type, built by the factory with the request and
 * undo lists swapped, so running it reverses the change. Failed items are reported to the user and
 * removed from the undo list before the inverse is built. If every item failed, the inverse is
 * still built with no requests, and running it makes no call and returns Stop.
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

public class UpdateCostScheduleItemExcludedFromProjectOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
	private readonly Factory _updateOperationFactory;
	/// <summary>
	/// The caller's list is kept without copying and is never modified here.
	/// </summary>
	private readonly IReadOnlyList<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> _requests;
	/// <summary>
	/// Copied into a List so entries for failed items can be removed.
	/// </summary>
	private readonly List<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> _undoRequests;

	public delegate UpdateCostScheduleItemExcludedFromProjectOperation Factory (
		Guid lockScope,
		IReadOnlyList<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> requests,
		IEnumerable<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> undoRequests);

	public UpdateCostScheduleItemExcludedFromProjectOperation (
		IClientEventBroker clientEventBroker,
		ILockManager lockManager,
		IDirectCostScheduleCommandService directCostScheduleCommandService,
		Factory updateOperationFactory,
		Guid lockScope,
		IReadOnlyList<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> requests,
		IEnumerable<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> undoRequests)
		: base (clientEventBroker, lockManager, lockScope)
	{
		_directCostScheduleCommandService = directCostScheduleCommandService;
		_updateOperationFactory = updateOperationFactory;
		_requests = requests;
		_undoRequests = undoRequests.ToList ();
	}

	/// <summary>
	/// One lock id per request, so duplicate request ids give duplicate entries in the array.
	/// </summary>
	protected override IReadOnlyCollection<Guid> IdsToLock =>
		_requests.Select (r => r.Id).ToArray ();

	/// <summary>
	/// A fresh copy on each read, which keeps the held requests out of callers' reach.
	/// </summary>
	public IReadOnlyList<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> Requests => _requests.ToList ();

	/// <summary>
	/// A live read-only view, so callers see the undo list after failed items are removed.
	/// </summary>
	public IReadOnlyList<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> UndoRequests => _undoRequests.AsReadOnly ();

	protected override IReversibleOperation ExecuteWithLocks ()
	{
		if (_requests.Any ())
		{
			// One call carries every request, and partial failure comes back as per-item messages
			// rather than an exception here.
			UpdateDirectCostScheduleExcludeFromProjectResponse response = _directCostScheduleCommandService.UpdateExcludedFromProject (
				new UpdateDirectCostScheduleExcludeFromProjectRequest
				{
					UpdateExcludeFromProjectRequests = _requests.ToList ()
				});

			if (!response.Success)
			{
				AlertUserOfErrors (response.FailedUpdatedItems);

				// Only undo entries whose ids appear in FailedUpdatedItems are removed, and every
				// entry with such an id goes.
				RemoveFailedItemsFromUndoRequest (response.FailedUpdatedItems);
			}

			// Swapping the lists makes the result apply the saved items' old values, with this
			// operation's requests as its own undo.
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
