/*
 * Sends a batch of item-state changes for direct cost schedule items to the command service. It
 * returns a new instance of the same type with the request and undo lists swapped, so running the
 * returned operation reverts the change and running its result reapplies it. Before the call it
 * publishes a cancel-edit message for the lock scope. When the service reports failures, the user
 * is alerted and the failed items are dropped from the undo list, so the reverse operation only
 * touches items that were changed. Locks cover the ids in the request list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    public class UpdateCostScheduleItemItemStateOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly UpdateCostScheduleItemItemStateOperation.Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateDirectCostScheduleItemItemStatesRequestDto> _requests;
        /// <summary>
        /// A mutable copy of the constructor argument, so failed items can be removed without
        /// touching the caller's sequence.
        /// </summary>
        private readonly List<UpdateDirectCostScheduleItemItemStatesRequestDto> _undoRequests;

        public UpdateCostScheduleItemItemStateOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            UpdateCostScheduleItemItemStateOperation.Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateDirectCostScheduleItemItemStatesRequestDto> requests,
            IEnumerable<UpdateDirectCostScheduleItemItemStatesRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            _undoRequests = undoRequests.ToList();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock
        {
            get
            {
                return _requests.Select((UpdateDirectCostScheduleItemItemStatesRequestDto r) => r.Id).ToArray();
            }
        }

        public IReadOnlyList<UpdateDirectCostScheduleItemItemStatesRequestDto> Requests
        {
            get
            {
                // Returns a fresh copy on each read, so callers cannot alter the requests the
                // operation will send.
                return _requests.ToList<UpdateDirectCostScheduleItemItemStatesRequestDto>();
            }
        }

        public IReadOnlyList<UpdateDirectCostScheduleItemItemStatesRequestDto> UndoRequests
        {
            get
            {
                // A read-only view over the live list, so it reflects removals made after a failed
                // execution.
                return _undoRequests.AsReadOnly();
            }
        }

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (!_requests.Any<UpdateDirectCostScheduleItemItemStatesRequestDto>())
            {
                return ReversibleOperationBase.Stop;
            }
            // Published before the update call and tagged with this operation's lock scope.
            ClientEventBroker.PublishClientMessage<CostScheduleCancelEditClientMessage>(new CostScheduleCancelEditClientMessage(LockScope));
            UpdateDirectCostScheduleItemStatesResponse response = _directCostScheduleCommandService.UpdateItemStates(new UpdateDirectCostScheduleItemStatesRequest()
            {
                UpdateItemStatesRequests = _requests.ToList<UpdateDirectCostScheduleItemItemStatesRequestDto>()
            });
            if (!response.Success)
            {
                ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);
                // Only the undo list is filtered; the original requests are still passed on whole
                // as the reverse operation's undo list. For example, requests for A and B where B
                // fails give a reverse operation that updates only A, and its own undo list holds
                // both A and B.
                RemoveFailedItemsFromUndoRequest(response);
            }
            return _updateOperationFactory(LockScope, _undoRequests, _requests);
        }

        private void RemoveFailedItemsFromUndoRequest(SaveWithIdsThatFailedResponseBase response)
        {
            foreach (KeyValuePair<Guid, string[]> failedUpdatedItem in response.FailedUpdatedItems)
            {
                // RemoveAll drops every undo request with the failed id, including duplicates. A
                // failed id with no matching undo request changes nothing.
                _undoRequests.RemoveAll((UpdateDirectCostScheduleItemItemStatesRequestDto i) =>
                {
                    return i.Id == failedUpdatedItem.Key;
                });
            }
        }

        public delegate UpdateCostScheduleItemItemStateOperation Factory(Guid lockScope, IReadOnlyList<UpdateDirectCostScheduleItemItemStatesRequestDto> requests, IEnumerable<UpdateDirectCostScheduleItemItemStatesRequestDto> undoRequests);
    }
}
