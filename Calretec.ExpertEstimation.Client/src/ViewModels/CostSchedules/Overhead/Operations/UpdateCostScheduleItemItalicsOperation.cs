/*
 * Sends a batch of italics updates for overhead cost schedule items through the command service.
 * It returns the reverse, built by the injected Factory with the undo requests as its requests and
 * the sent requests as its undo requests. It uses the non-locking base and follows the same flow
 * as the highlight operation. Failures are shown to the user, and the reverse is skipped only when
 * the number of failed items equals the number of undo requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

public class UpdateCostScheduleItemItalicsOperation : ReversibleScheduleItemOperation
{
	private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
	private readonly IReadOnlyList<UpdateOverheadCostScheduleItemItalicsRequestDto> _requests;
	private readonly List<UpdateOverheadCostScheduleItemItalicsRequestDto> _undoRequests;
	private readonly Factory _updateOperationFactory;

	public UpdateCostScheduleItemItalicsOperation(
		Guid lockScope,
		IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
		IReadOnlyList<UpdateOverheadCostScheduleItemItalicsRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemItalicsRequestDto> undoRequests,
		Factory updateOperationFactory)
		: base(lockScope)
	{
		_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
		_requests = requests;
		_undoRequests = undoRequests.ToList();
		_updateOperationFactory = updateOperationFactory;
	}

	public override ReversibleOperationResult OnExecute()
	{
		if (_requests.Any())
		{
			var response = _overheadCostScheduleCommandService.UpdateItalics(
				new UpdateOverheadCostScheduleItalicsRequest
				{
					Requests = _requests.ToList()
				});
			
			if (!response.Success)
			{
				AlertUserOfErrors(response.FailedUpdatedItems);

				// Because failed items stay in _undoRequests, a partial failure yields a reverse
				// operation that also sends undo values for items whose update did not apply.
				if (response.FailedUpdatedItems.Count == _undoRequests.Count)
				{
					return ReversibleOperationResult.Stop;
				}
			}
			
			return new ReversibleOperationResult(_updateOperationFactory(LockScope, _undoRequests, _requests));
		}
		else
		{
			// An empty batch makes no service call and yields Stop.
			return ReversibleOperationResult.Stop;
		}
	}
	
	public delegate UpdateCostScheduleItemItalicsOperation Factory(Guid lockScope,
		IReadOnlyList<UpdateOverheadCostScheduleItemItalicsRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemItalicsRequestDto> undoRequests);
}
