/*
 * Sends a batch of formula updates for overhead cost schedule items while the base class holds
 * locks on them, then builds a RestoreCostScheduleItemFormulaOperation as its reverse. Unlike the
 * neighbouring update operations, it keeps no client-side undo list. The reverse is built from the
 * original items the service returns, the requests that succeeded, and the service's undoable
 * operation id.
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

public class UpdateCostScheduleItemFormulaOperation : ReversibleScheduleItemWithLockingOperation
{
	private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
	private readonly RestoreCostScheduleItemFormulaOperation.Factory _operationFactory;
	/// <summary>
	/// Stored without copying, so removals made after a failed update change the list the caller
	/// passed in.
	/// </summary>
	private readonly List<UpdateOverheadCostScheduleItemFormulaRequestDto> _requests;

	public UpdateCostScheduleItemFormulaOperation(
		IClientEventBroker clientEventBroker,
		ILockManager lockManager,
		IOverheadCostScheduleCommandService overheadCostScheduleCommandService, 
		Guid lockScope,
		RestoreCostScheduleItemFormulaOperation.Factory operationFactory,
		List<UpdateOverheadCostScheduleItemFormulaRequestDto> requests) : base(clientEventBroker, lockManager, lockScope)
	{
		_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
		_operationFactory = operationFactory;
		_requests = requests;
	}

	protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();
	public IReadOnlyList<UpdateOverheadCostScheduleItemFormulaRequestDto> Requests => _requests.ToList();

	protected override IReversibleOperation ExecuteWithLocks()
	{
		if (_requests.Any())
		{
			var response = _overheadCostScheduleCommandService.UpdateFormulas(new UpdateOverheadCostScheduleFormulaRequest
			{
				UpdateFormulaRequests = _requests.ToList()
			});
			
			if (!response.Success)
			{
				AlertUserOfErrors(response.FailedUpdatedItems);
				// Despite its name, this prunes _requests itself. It runs before the factory call,
				// so the restore operation receives only the requests that succeeded, and Requests
				// then returns copies of the pruned list.
				RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
			}
			
			// The originals and the operation id come from the service response, which lets the
			// restore work from the server's values rather than from anything held here.
			return _operationFactory(
				LockScope,
				response.OriginalCostScheduleItems,
				_requests,
				response.UndoableOperationId);
		}
		else
		{
			return Stop;
		}
	}
	
	private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
	{
		foreach (var failedUpdatedItem in failedItems)
			_requests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
	}
	
	public delegate UpdateCostScheduleItemFormulaOperation Factory(Guid lockScope, List<UpdateOverheadCostScheduleItemFormulaRequestDto> requests);
}
