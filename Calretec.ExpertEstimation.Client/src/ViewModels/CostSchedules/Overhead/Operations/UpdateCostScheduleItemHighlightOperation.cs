/*
 * Sends a batch of highlight updates for overhead cost schedule items and wraps the reverse
 * operation in a ReversibleOperationResult. The reverse is a new instance of this class with
 * requests and undo requests swapped. It derives from the non-locking base and overrides
 * OnExecute, so it requests no item locks itself. Failed items are reported to the user but not
 * removed from the undo list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

public class UpdateCostScheduleItemHighlightOperation : ReversibleScheduleItemOperation
{
	private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
	private readonly IReadOnlyList<UpdateOverheadCostScheduleItemHighlightRequestDto> _requests;
	private readonly List<UpdateOverheadCostScheduleItemHighlightRequestDto> _undoRequests;
	private readonly Factory _updateOperationFactory;

	public UpdateCostScheduleItemHighlightOperation(
		Guid lockScope,
		IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
		IReadOnlyList<UpdateOverheadCostScheduleItemHighlightRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemHighlightRequestDto> undoRequests,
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
			var response = _overheadCostScheduleCommandService.UpdateHighlight(
				new UpdateOverheadCostScheduleHighlightRequest
				{
					Requests = _requests.ToList()
				});
			
			if (!response.Success)
			{
				AlertUserOfErrors(response.FailedUpdatedItems);

				// Only counts are compared. With three undo requests, three failures stop here.
				// Two failures still produce a reverse operation that carries all three undo
				// requests, including the one for the failed item.
				if (response.FailedUpdatedItems.Count == _undoRequests.Count)
				{
					return ReversibleOperationResult.Stop;
				}
			}
			
			// The factory takes (lockScope, requests, undoRequests), so the undo requests become
			// the reverse operation's requests.
			return new ReversibleOperationResult(_updateOperationFactory(LockScope, _undoRequests, _requests));
		}
		else
		{
			// An empty batch makes no service call and yields Stop.
			return ReversibleOperationResult.Stop;
		}
	}
	
	public delegate UpdateCostScheduleItemHighlightOperation Factory(Guid lockScope,
		IReadOnlyList<UpdateOverheadCostScheduleItemHighlightRequestDto> requests,
		IEnumerable<UpdateOverheadCostScheduleItemHighlightRequestDto> undoRequests);
}
