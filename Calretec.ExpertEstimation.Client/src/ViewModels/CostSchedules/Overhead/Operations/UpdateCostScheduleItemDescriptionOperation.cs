/*
 * Sends a batch of description edits for overhead cost schedule items to the command service and
 * returns an operation that reverses them. ExecuteWithLocks applies the requests, and IdsToLock
 * gives the id of each requested item. When the update partly fails, the user is alerted and the
 * failed items are dropped from the undo batch. The Factory delegate builds the returned operation
 * with requests and undo requests swapped, so running it reverts the change and in turn yields a
 * redo.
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
    public class UpdateCostScheduleItemDescriptionOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// Builds the follow-up operation; ExecuteWithLocks passes the undo batch as its requests
        /// and this operation's batch as its undo requests.
        /// </summary>
        public delegate UpdateCostScheduleItemDescriptionOperation Factory(Guid lockScope, IReadOnlyList<UpdateOverheadCostScheduleItemDescriptionRequestDto> requests, IEnumerable<UpdateOverheadCostScheduleItemDescriptionRequestDto> undoRequests);
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemDescriptionRequestDto> _requests;
        private readonly List<UpdateOverheadCostScheduleItemDescriptionRequestDto> _undoRequests;

        public UpdateCostScheduleItemDescriptionOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemDescriptionRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemDescriptionRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            // Copied into a new list so that removing failed items changes only this operation's
            // undo batch and not the caller's sequence.
            _undoRequests = undoRequests.ToList();
        }

        /// <summary>
        /// One id per request, in request order; an empty request list yields no ids.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();
        /// <summary>
        /// Returns a fresh copy on every read, while UndoRequests is a read-only view over the live
        /// list and so reflects items removed after a failed update.
        /// </summary>
        public IReadOnlyList<UpdateOverheadCostScheduleItemDescriptionRequestDto> Requests => _requests.ToList();
        public IReadOnlyList<UpdateOverheadCostScheduleItemDescriptionRequestDto> UndoRequests => _undoRequests.AsReadOnly();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With no requests, nothing is sent and Stop is returned instead of a reverse
            // operation.
            if (_requests.Any())
            {
                var response = _overheadCostScheduleCommandService.UpdateDescriptions(new UpdateOverheadCostScheduleDescriptionRequest
                {
                    UpdateDescriptionRequests = _requests.ToList()
                });
                if (!response.Success)
                {
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    // Example: requests for items A, B and C with B failing leave undo entries for
                    // A and C only, so undoing restores just the items that changed.
                    RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
                }
                // The full request batch, failed items included, becomes the undo of the returned
                // operation. This path returns it even when every item failed and the undo batch
                // is empty.
                return _updateOperationFactory(LockScope, _undoRequests, _requests);
            }
            return Stop;
        }

        /// <summary>
        /// Removes every undo entry whose id matches a failed key, duplicates included; a key with
        /// no matching entry changes nothing. The error texts are used only by AlertUserOfErrors.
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
