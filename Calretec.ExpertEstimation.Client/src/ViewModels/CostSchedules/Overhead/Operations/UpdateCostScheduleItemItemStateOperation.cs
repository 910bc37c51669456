/*
 * Changes the item state of a batch of overhead cost schedule items in one service call while the
 * base class holds locks on their ids. Before the call it publishes a cancel-edit message for its
 * lock scope, and afterwards it returns a new instance of this class with the request and undo
 * lists swapped. That instance is the undo step, and running it swaps the lists back again, so
 * undo and redo alternate between two instances of this class.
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
    /// Sets the item states of overhead cost schedule items while they are locked. Items the server
    /// rejects are reported and left out of the undo step.
    /// </summary>
    public class UpdateCostScheduleItemItemStateOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// The caller passes only the lock scope and the two request lists; the other constructor
        /// parameters are not part of this delegate.
        /// </summary>
        public delegate UpdateCostScheduleItemItemStateOperation Factory(Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemItemStatesRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemItemStatesRequestDto> undoRequests);

        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemItemStatesRequestDto> _requests;
        /// <summary>
        /// A List, so that failed ids can be removed from it in place after the service call.
        /// </summary>
        private readonly List<UpdateOverheadCostScheduleItemItemStatesRequestDto> _undoRequests;

        public UpdateCostScheduleItemItemStateOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemItemStatesRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemItemStatesRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            // A null request list becomes empty, so IdsToLock yields no ids and ExecuteWithLocks
            // returns Stop.
            _requests = requests ?? Array.Empty<UpdateOverheadCostScheduleItemItemStatesRequestDto>();
            // The copy keeps the caller's sequence unchanged when failed items are removed; null
            // becomes an empty list.
            _undoRequests = (undoRequests ?? Enumerable.Empty<UpdateOverheadCostScheduleItemItemStatesRequestDto>()).ToList();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With nothing to send, no message is published, no call is made and no undo step is
            // produced.
            if (!_requests.Any())
            {
                return ReversibleOperationBase.Stop;
            }

            // Published before the service call, so handlers of the cancel-edit message for this
            // lock scope run before the states change.
            ClientEventBroker.PublishClientMessage(new CostScheduleCancelEditClientMessage(LockScope));
            var response = _overheadCostScheduleCommandService.UpdateItemStates(new UpdateOverheadCostScheduleItemStatesRequest
            {
                UpdateItemStatesRequests = _requests.ToList()
            });

            if (!response.Success)
            {
                ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);
                // Example: requests and undo requests for A, B and C, and B fails; the undo list
                // keeps A and C.
                foreach (var failedId in response.FailedUpdatedItems.Keys)
                {
                    _undoRequests.RemoveAll(r => r.Id == failedId);
                }
            }

            // Even if every item failed, an operation is still returned; its request list is then
            // empty, so running it returns Stop without a call.
            return _updateOperationFactory(LockScope, _undoRequests, _requests);
        }
    }
}
