/*
 * Sends formula changes for direct cost schedule items in one call. It returns a restore operation
 * built from the original items that the service sends back in its response. Failed items are
 * alerted and removed from the request list itself. The restore operation, the Requests property
 * and the lock ids therefore all see only the items that succeeded.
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

public class UpdateCostScheduleItemFormulaOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
	/// <summary>
	/// Builds the inverse, which is a different operation type from this one.
	/// </summary>
	private readonly RestoreCostScheduleItemFormulaOperation.Factory _operationFactory;
	/// <summary>
	/// This is the caller's own list, since the constructor stores it directly, so removing failed
	/// items also changes the caller's list.
	/// </summary>
	private readonly List<UpdateDirectCostScheduleItemFormulaRequestDto> _requests;

	public delegate UpdateCostScheduleItemFormulaOperation Factory (
		Guid lockScope,
		List<UpdateDirectCostScheduleItemFormulaRequestDto> requests);

	public UpdateCostScheduleItemFormulaOperation (
		IClientEventBroker clientEventBroker,
		ILockManager lockManager,
		IDirectCostScheduleCommandService directCostScheduleCommandService,
		Guid lockScope,
		RestoreCostScheduleItemFormulaOperation.Factory operationFactory,
		List<UpdateDirectCostScheduleItemFormulaRequestDto> requests)
		: base (clientEventBroker, lockManager, lockScope)
	{
		_directCostScheduleCommandService = directCostScheduleCommandService;
		_operationFactory = operationFactory;
		_requests = requests;
	}

	/// <summary>
	/// Evaluated on each read, so once failed items are removed the result no longer includes their
	/// ids.
	/// </summary>
	protected override IReadOnlyCollection<Guid> IdsToLock => 
		_requests.Select (r => r.Id).ToArray ();

	/// <summary>
	/// Returns a copy, so callers can read but not alter the held list.
	/// </summary>
	public IReadOnlyList<UpdateDirectCostScheduleItemFormulaRequestDto> Requests => _requests.ToList ();

	protected override IReversibleOperation ExecuteWithLocks ()
	{
		if (_requests.Any ())
		{
			UpdateDirectCostScheduleItemFormulaProrataResponse response = _directCostScheduleCommandService.UpdateFormulas (
				new UpdateDirectCostScheduleFormulaRequest
				{
					UpdateFormulaRequests = _requests.ToList ()
				});

			if (!response.Success)
			{
				AlertUserOfErrors (response.FailedUpdatedItems);

				// Despite its name, this prunes _requests itself, because there is no separate
				// undo list here.
				RemoveFailedItemsFromUndoRequest (response.FailedUpdatedItems);
			}

			// The restore data comes from the response rather than from anything kept locally, and
			// it is paired with the pruned request list.
			return _operationFactory (LockScope, response.OriginalCostScheduleItems, _requests);
		}

		return Stop;
	}

	private void RemoveFailedItemsFromUndoRequest (IDictionary<Guid, string[]> failedItems)
	{
		foreach (KeyValuePair<Guid, string[]> failedUpdatedItem in failedItems)
		{
			// RemoveAll drops every request carrying the failed id, including any duplicates.
			_requests.RemoveAll (i => i.Id == failedUpdatedItem.Key);
		}
	}
}
