/*
 * Sets the bold flag on overhead cost schedule items and returns an operation that reverses it. It
 * derives from ReversibleScheduleItemOperation and declares no ids to lock. The reverse is built
 * by calling the factory with the undo requests as the new requests and the current requests as
 * their undo data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    public class UpdateCostScheduleItemBoldOperation : ReversibleScheduleItemOperation
    {
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemBoldRequestDto> _requests;
        private readonly List<UpdateOverheadCostScheduleItemBoldRequestDto> _undoRequests;
        private readonly Factory _updateOperationFactory;

        public UpdateCostScheduleItemBoldOperation(Guid lockScope, IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            IReadOnlyList<UpdateOverheadCostScheduleItemBoldRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemBoldRequestDto> undoRequests,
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
                var response = _overheadCostScheduleCommandService.UpdateBold(
                    new UpdateOverheadCostScheduleBoldRequest
                    {
                        Requests = _requests.ToList()
                    });

                if (!response.Success)
                {
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    
                    // Stops without a reverse step only when the number of failures equals the
                    // number of undo entries, for example three undo entries and three failures.
                    // With fewer failures the whole undo list is passed on, failed entries
                    // included.
                    if (response.FailedUpdatedItems.Count == _undoRequests.Count)
                    {
                        return ReversibleOperationResult.Stop;
                    }
                }

                return new ReversibleOperationResult(_updateOperationFactory(LockScope, _undoRequests, _requests));
            }

            // An empty request list leads to no service call and no reverse step.
            return ReversibleOperationResult.Stop;
        }

        public delegate UpdateCostScheduleItemBoldOperation Factory(
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemBoldRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemBoldRequestDto> undoRequests);
    }
}
