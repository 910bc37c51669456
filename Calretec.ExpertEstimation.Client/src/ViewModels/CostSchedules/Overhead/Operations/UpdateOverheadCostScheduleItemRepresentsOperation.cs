/*
 * Sends a batch of changes to what item estimates represent in one service call, while the base
 * class locks the requested item ids. Its result is a new instance of this class that takes the
 * undo list as its requests and the sent list as its undo list. That new instance is the undo
 * step, and executing it returns the redo step. No cancel-edit message is published here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Changes what the estimates of overhead schedule items represent. Running it returns its own
    /// inverse (the old values), so undo and redo are instances of this same type.
    /// </summary>
    public class UpdateOverheadCostScheduleItemRepresentsOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// The caller gives the lock scope and both lists; the constructor's other parameters are
        /// outside this delegate.
        /// </summary>
        public delegate UpdateOverheadCostScheduleItemRepresentsOperation Factory(Guid lockScope, IReadOnlyList<UpdateCostScheduleItemRepresentsRequestDto> requests, IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> undoRequests);

        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateCostScheduleItemRepresentsRequestDto> _requests;
        /// <summary>
        /// Holds a copy of the undo requests, which is trimmed when the service reports failed
        /// items.
        /// </summary>
        private readonly List<UpdateCostScheduleItemRepresentsRequestDto> _undoRequests;

        public UpdateOverheadCostScheduleItemRepresentsOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateCostScheduleItemRepresentsRequestDto> requests,
            IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            // Unlike the lists in the item state and item type operations, null is not replaced
            // here: a null requests list fails when the ids are read, and a null undoRequests
            // fails in ToList.
            _requests = requests;
            _undoRequests = undoRequests.ToList();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With an empty request list, no call is made and no undo step is returned.
            if (!_requests.Any())
            {
                return Stop;
            }

            var response = _overheadCostScheduleCommandService.UpdateRepresents(new UpdateOverheadCostScheduleItemRepresentsRequest
            {
                Requests = _requests.ToList()
            });

            if (!response.Success)
            {
                AlertUserOfErrors(response.FailedUpdatedItems);

                // Failed items kept their old value, so they are left out of the undo.
                foreach (var failedUpdatedItem in response.FailedUpdatedItems)
                {
                    // Example: undo requests hold the old values of A and B, and A fails; only B's
                    // old value is kept.
                    _undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
                }
            }

            // Returned even when every item failed; the undo step then has no requests and stops
            // without calling the service.
            return _updateOperationFactory(LockScope, _undoRequests, _requests);
        }
    }
}
