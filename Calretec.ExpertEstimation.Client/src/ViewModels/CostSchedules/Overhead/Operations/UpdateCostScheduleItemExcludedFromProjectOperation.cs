/*
 * Sends a batch of exclude-from-project updates for overhead cost schedule items to the command
 * service while the base class holds locks on those items, then returns the reverse operation. The
 * reverse is a new instance of this class, made through the injected Factory with the two lists
 * swapped: the undo requests become its requests, and the sent requests become its undo requests.
 * Undo and redo therefore alternate between the two lists. Items the server reports as failed are
 * pruned from the undo list first, so the reverse sends values only for items that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

public class UpdateCostScheduleItemExcludedFromProjectOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
	private readonly Factory _updateOperationFactory;
	private readonly IReadOnlyList<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> _requests;
	/// <summary>
	/// Copied into a private list at construction because ExecuteWithLocks removes failed ids from
	/// it. UndoRequests exposes a read-only view of this same list, so it shows those removals.
	/// </summary>
	private readonly List<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> _undoRequests;

	public UpdateCostScheduleItemExcludedFromProjectOperation(IClientEventBroker clientEventBroker,
		ILockManager lockManager,
		IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
		Factory updateOperationFactory,
		Guid lockScope,
		IReadOnlyList<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> undoRequests) :
		base(clientEventBroker, lockManager, lockScope)
	{
		_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
		_updateOperationFactory = updateOperationFactory;
		_requests = requests;
		_undoRequests = undoRequests.ToList();
	}

	/// <summary>
	/// Lock ids come from the requests being sent, not from the undo requests.
	/// </summary>
	protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();
	public IReadOnlyList<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> Requests => _requests.ToList();

	public IReadOnlyList<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> UndoRequests => _undoRequests.AsReadOnly();

	protected override IReversibleOperation ExecuteWithLocks()
	{
		if (_requests.Any())
		{
			var response = _overheadCostScheduleCommandService.UpdateExcludedFromProject(
				new UpdateOverheadCostScheduleExcludeFromProjectRequest
				{
					UpdateExcludeFromProjectRequests = _requests.ToList()
				});
			
			if (!response.Success)
			{
				AlertUserOfErrors(response.FailedUpdatedItems);
				// Example: requests and undo entries cover items A, B and C, and B fails. The undo
				// list keeps A and C, so undoing restores only those two. If every item fails, the
				// returned operation has no requests and returns Stop when it executes.
				RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
			}
			
			// The factory takes (lockScope, requests, undoRequests), so passing _undoRequests
			// first makes the old values the next operation's requests.
			return _updateOperationFactory(LockScope, _undoRequests, _requests);
		}
		else
		{
			// With nothing to send, no service call is made and no reverse operation is produced.
			return Stop;
		}
	}
	
	private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
	{
		foreach (var failedUpdatedItem in failedItems)
			_undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
	}
	
	public delegate UpdateCostScheduleItemExcludedFromProjectOperation Factory(
		Guid lockScope,
		IReadOnlyList<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> undoRequests);
}
