/*
 * Changes the item type of a batch of overhead cost schedule items in one service call, under
 * locks on their ids taken by the base class. It publishes a cancel-edit message for its lock
 * scope first. It then returns a new instance of this class in which the old request list and the
 * new one have traded places. That instance reverts the change, and running it yields the redo
 * step in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Sets the item types of overhead cost schedule items while they are locked. Items the server
    /// rejects are reported and left out of the undo step.
    /// </summary>
    public class UpdateCostScheduleItemItemTypeOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// The delegate carries only the lock scope and both request lists; the constructor's
        /// remaining parameters are not part of it.
        /// </summary>
        public delegate UpdateCostScheduleItemItemTypeOperation Factory(Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemItemTypesRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemItemTypesRequestDto> undoRequests);

        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemItemTypesRequestDto> _requests;
        /// <summary>
        /// Trimmed in place when the service reports failures, which is why it is a List and not
        /// the read-only type.
        /// </summary>
        private readonly List<UpdateOverheadCostScheduleItemItemTypesRequestDto> _undoRequests;

        public UpdateCostScheduleItemItemTypeOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemItemTypesRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemItemTypesRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            // Null requests become an empty array, so the lock id list is empty and execution
            // stops at once.
            _requests = requests ?? Array.Empty<UpdateOverheadCostScheduleItemItemTypesRequestDto>();
            // Copied into a new list; null gives an empty one.
            _undoRequests = (undoRequests ?? Enumerable.Empty<UpdateOverheadCostScheduleItemItemTypesRequestDto>()).ToList();
        }

        /// <summary>
        /// Only the ids being sent are locked; the undo step locks its own request ids, which are
        /// this step's undo ids.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (!_requests.Any())
            {
                return ReversibleOperationBase.Stop;
            }

            // Sent before the type change reaches the service, for the same lock scope.
            ClientEventBroker.PublishClientMessage(new CostScheduleCancelEditClientMessage(LockScope));
            var response = _overheadCostScheduleCommandService.UpdateItemTypes(new UpdateOverheadCostScheduleItemTypesRequest
            {
                UpdateItemTypesRequests = _requests.ToList()
            });

            if (!response.Success)
            {
                ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);
                // Removes each failed id from the undo list, so the returned step will not send an
                // old type for an item whose type did not change.
                foreach (var failedId in response.FailedUpdatedItems.Keys)
                {
                    _undoRequests.RemoveAll(r => r.Id == failedId);
                }
            }

            // Example: requests set X and Y to a new type, and Y fails; the returned step sets X
            // back and has both X and Y as its own undo requests.
            return _updateOperationFactory(LockScope, _undoRequests, _requests);
        }
    }
}
