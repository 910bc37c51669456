/*
 * Changes the duration type of a batch of overhead cost schedule items through the command service
 * and returns an operation that reverts the change. Before the update is sent, it publishes a
 * cancel-edit client message for its lock scope through the event broker. Failed items are
 * reported to the user and removed from the undo batch. The Factory delegate then builds the
 * reverse operation with the undo batch as its requests and the original batch as its undo, which
 * allows repeated undo and redo.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    public class UpdateCostScheduleItemDurationTypeOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// Used by ExecuteWithLocks to build the reverse operation, with requests and undo requests
        /// swapped.
        /// </summary>
        public delegate UpdateCostScheduleItemDurationTypeOperation Factory(Guid lockScope, IReadOnlyList<UpdateOverheadCostScheduleItemDurationTypeRequestDto> requests, IEnumerable<UpdateOverheadCostScheduleItemDurationTypeRequestDto> undoRequests);
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemDurationTypeRequestDto> _requests;
        private readonly List<UpdateOverheadCostScheduleItemDurationTypeRequestDto> _undoRequests;

        public UpdateCostScheduleItemDurationTypeOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemDurationTypeRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemDurationTypeRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            // Copied so that failed-item removal affects only this operation's undo list and not
            // the caller's sequence.
            _undoRequests = undoRequests.ToList();
        }

        /// <summary>
        /// One id per request; the ids come from the requests, not from the undo batch.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        /// <summary>
        /// Each read returns a new copy, whereas UndoRequests is a read-only view of the live undo
        /// list.
        /// </summary>
        public IReadOnlyList<UpdateOverheadCostScheduleItemDurationTypeRequestDto> Requests => _requests.ToList();
        public IReadOnlyList<UpdateOverheadCostScheduleItemDurationTypeRequestDto> UndoRequests => _undoRequests.AsReadOnly();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (_requests.Any())
            {
                // Published only when there is something to send, and always before the service
                // call, so it goes out even if the update then fails.
                ClientEventBroker.PublishClientMessage(new CostScheduleCancelEditClientMessage(LockScope));

                var response = _overheadCostScheduleCommandService.UpdateDurationTypes(new UpdateOverheadCostScheduleDurationTypeRequest { Requests = _requests.ToList() });
                if (!response.Success)
                {
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    // Example: if item B of A, B and C fails, the returned operation only reverts
                    // A and C.
                    RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
                }
                // Returned after any service response, including one where every item failed and
                // the undo batch is now empty; its own undo is the full original batch.
                return _updateOperationFactory(LockScope, _undoRequests, _requests);
            }
            return Stop;
        }

        /// <summary>
        /// Removes all undo entries whose id appears as a failed key; a key with no matching entry
        /// has no effect, and the error texts are not read here.
        /// </summary>
        private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
        {
            foreach (var failedUpdatedItem in failedItems)
            {
                _undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
            }
        }
    }
}
