/*
 * Applies a batch of duration changes to overhead cost schedule items through the command service
 * and returns an operation that undoes them. IdsToLock gives one id per request, and
 * ExecuteWithLocks sends the whole batch in a single call. On failure, the errors are shown to the
 * user, and failed items are removed from the undo batch before the reverse operation is built
 * through the Factory delegate. The reverse operation takes the undo batch as its requests and
 * this batch as its undo, so applying it reverts the durations and it can produce a redo in the
 * same way.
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
    public class UpdateCostScheduleItemDurationOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// Called by ExecuteWithLocks with the arguments swapped, undo batch first and current
        /// batch second.
        /// </summary>
        public delegate UpdateCostScheduleItemDurationOperation Factory(Guid lockScope, IReadOnlyList<UpdateOverheadCostScheduleItemDurationRequestDto> requests, IEnumerable<UpdateOverheadCostScheduleItemDurationRequestDto> undoRequests);
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemDurationRequestDto> _requests;
        private readonly List<UpdateOverheadCostScheduleItemDurationRequestDto> _undoRequests;

        public UpdateCostScheduleItemDurationOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemDurationRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemDurationRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            // A new list, so the RemoveAll calls below never alter the sequence the caller
            // supplied.
            _undoRequests = undoRequests.ToList();
        }

        /// <summary>
        /// Gives out a new list on each read; UndoRequests wraps the live list read-only, so it
        /// shows entries removed after a failed call.
        /// </summary>
        public IReadOnlyList<UpdateOverheadCostScheduleItemDurationRequestDto> Requests => _requests.ToList();
        public IReadOnlyList<UpdateOverheadCostScheduleItemDurationRequestDto> UndoRequests => _undoRequests.AsReadOnly();
        /// <summary>
        /// Built from the requests alone, so an empty batch locks no items.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // An empty batch skips the service call and returns Stop.
            if (_requests.Any())
            {
                var response = _overheadCostScheduleCommandService.UpdateDurations(new UpdateOverheadCostScheduleDurationRequest
                {
                    Requests = _requests.ToList()
                });
                if (!response.Success)
                {
                    // The failed-item map is passed on unchanged; its error texts reach only this
                    // alert.
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    // The failed items are dropped from the undo so the ones that did change can be
                    // undone; when every item fails, nothing changed and no undo is returned.
                    RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
                    if (!_undoRequests.Any())
                    {
                        return Stop;
                    }
                }
                // Reached on success, or on partial failure with at least one undo entry left.
                // Example: if two of three items fail, the undo holds one entry, while the redo
                // side keeps all three requests.
                return _updateOperationFactory(LockScope, _undoRequests, _requests);
            }
            return Stop;
        }

        /// <summary>
        /// Drops every undo entry whose id is a failed key; repeated ids are all removed, and
        /// unknown keys are ignored.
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
