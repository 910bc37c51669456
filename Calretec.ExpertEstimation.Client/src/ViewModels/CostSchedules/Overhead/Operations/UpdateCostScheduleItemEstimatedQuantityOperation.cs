/*
 * Updates the estimated quantities of a batch of overhead cost schedule items through the command
 * service and returns an operation that reverses the update. IdsToLock yields the requested item
 * ids, and ExecuteWithLocks sends the batch in one request. A failed response triggers a user
 * alert and removes the failed items from the undo batch, and Stop is returned if nothing is left
 * to undo. Otherwise the Factory delegate builds the reverse operation with the undo batch as its
 * requests and this batch as its undo.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    public class UpdateCostScheduleItemEstimatedQuantityOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// Invoked with the undo batch as requests and the current batch as undo requests, so the
        /// created operation reverts this one.
        /// </summary>
        public delegate UpdateCostScheduleItemEstimatedQuantityOperation Factory(Guid lockScope, IReadOnlyList<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> requests, IEnumerable<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> undoRequests);
        private readonly IOverheadCostScheduleCommandService _costScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> _requests;
        private readonly List<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> _undoRequests;

        public UpdateCostScheduleItemEstimatedQuantityOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService costScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _costScheduleCommandService = costScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            // Materialised into a new list so RemoveAll edits only this operation's copy of the
            // undo batch.
            _undoRequests = undoRequests.ToList();
        }

        /// <summary>
        /// Returns a new list per read; UndoRequests is instead a read-only view that reflects
        /// removals made after a failure.
        /// </summary>
        public IReadOnlyList<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> Requests => _requests.ToList();
        public IReadOnlyList<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> UndoRequests => _undoRequests.AsReadOnly();
        /// <summary>
        /// Taken from the requests, one id each; an empty batch locks nothing.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // When the batch is empty, the service is not called and Stop is returned.
            if (_requests.Any())
            {
                var response = _costScheduleCommandService.UpdateEstimatedQuantities(new UpdateOverheadCostScheduleEstimatedQuantityRequest { UpdateEstimatedQuantityRequests = _requests.ToList() });
                if (!response.Success)
                {
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    // Example: if the request covers items A and B and A fails, only B's undo
                    // entry remains and the reverse operation is still returned.
                    RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
                    // When no item is left to undo, no undo is returned at all.
                    if (!_undoRequests.Any())
                    {
                        return Stop;
                    }
                }
                // The redo side receives the full request batch, including items whose update
                // failed.
                return _updateOperationFactory(LockScope, _undoRequests, _requests);
            }
            return Stop;
        }

        /// <summary>
        /// Deletes each undo entry whose id is a failed key, including repeated ids; keys without a
        /// matching entry are skipped, and the error arrays are not used here.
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
