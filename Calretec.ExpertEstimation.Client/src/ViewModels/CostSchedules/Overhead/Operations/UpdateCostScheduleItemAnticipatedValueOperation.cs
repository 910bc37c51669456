/*
 * Sets anticipated values on overhead cost schedule items and returns the operation that reverses
 * them. The requests hold the new values and the undo requests hold the values to go back to.
 * After a call that fully or partly succeeds, the factory is called with the two lists swapped, so
 * the returned operation applies the old values and keeps these requests as its own undo data.
 * Items the service reports as failed are first dropped from the undo list, so the reverse touches
 * only items that actually changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    public class UpdateCostScheduleItemAnticipatedValueOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> _requests;
        /// <summary>
        /// A private copy made with ToList in the constructor, so removing failed items never
        /// changes the caller's collection.
        /// </summary>
        private readonly List<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> _undoRequests;

        public UpdateCostScheduleItemAnticipatedValueOperation(IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService, Factory updateOperationFactory,
            Guid lockScope, IReadOnlyList<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> undoRequests) :
            base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            _undoRequests = undoRequests.ToList();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        /// <summary>
        /// Returns a new list on every call, so callers cannot change the stored requests through
        /// it.
        /// </summary>
        public IReadOnlyList<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> Requests => _requests.ToList();

        public IReadOnlyList<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> UndoRequests => _undoRequests.AsReadOnly();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With no requests, no service call is made and no reverse operation is produced.
            if (_requests.Any())
            {
                var response = _overheadCostScheduleCommandService.UpdateAnticipatedValue(
                    new UpdateOverheadCostScheduleItemAnticipatedValueRequest
                    {
                        Requests = _requests.ToList()
                    });

                if (!response.Success)
                {
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    // For example, if requests for items X and Y are sent and Y fails, only X's
                    // old value stays in the undo list, so the reverse operation resets and locks
                    // X alone.
                    RemoveFailedItemsFromUndoRequest(response);
                }
                return _updateOperationFactory(LockScope, _undoRequests, _requests);
            }

            return ReversibleOperationBase.Stop;
        }

        /// <summary>
        /// Removes every undo entry whose id matches a failed item key, duplicates included; keys
        /// with no matching entry change nothing.
        /// </summary>
        private void RemoveFailedItemsFromUndoRequest(UpdateOverheadCostScheduleItemAnticipatedValueResponse response)
        {
            foreach (var failedUpdatedItem in response.FailedUpdatedItems)
            {
                _undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
            }
        }

        public delegate UpdateCostScheduleItemAnticipatedValueOperation Factory(Guid lockScope,
            IReadOnlyList<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> requests,
            IEnumerable<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> undoRequests);
    }
}
