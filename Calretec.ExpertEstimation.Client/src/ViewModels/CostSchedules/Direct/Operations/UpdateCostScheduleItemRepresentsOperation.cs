/*
 * Sends a batch of changes to what direct schedule items' estimates represent and returns the
 * operation that reverses them. ExecuteWithLocks sends every request in one UpdateRepresents call,
 * reports any failed items to the user and drops those ids from the undo list. It then calls the
 * factory with the two lists swapped, so undo and redo are two instances that trade the same lists
 * back and forth. The ids handed to the base class come from IdsToLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    /// <summary>
    /// Changes what the estimates of direct schedule items represent. Running it returns its own
    /// inverse (the old values), so undo and redo are instances of this same type.
    /// </summary>
    public class UpdateCostScheduleItemRepresentsOperation : ReversibleScheduleItemWithLockingOperation
    {
        /// <summary>
        /// The last call in ExecuteWithLocks fills requests with the old values and undoRequests
        /// with the new ones.
        /// </summary>
        public delegate UpdateCostScheduleItemRepresentsOperation Factory(Guid lockScope, IReadOnlyList<UpdateCostScheduleItemRepresentsRequestDto> requests, IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> undoRequests);

        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateCostScheduleItemRepresentsRequestDto> _requests;
        private readonly List<UpdateCostScheduleItemRepresentsRequestDto> _undoRequests;

        public UpdateCostScheduleItemRepresentsOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateCostScheduleItemRepresentsRequestDto> requests,
            IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            // Copied into a list this instance owns, because failed ids are removed from it after
            // the server call.
            _undoRequests = undoRequests.ToList();
        }

        /// <summary>
        /// There is one id per request, so a duplicated id appears twice.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With no requests, no call is made and Stop records no reverse step.
            if (!_requests.Any())
            {
                return Stop;
            }

            var response = _directCostScheduleCommandService.UpdateRepresents(new UpdateDirectCostScheduleItemRepresentsRequest
            {
                Requests = _requests.ToList()
            });

            if (!response.Success)
            {
                AlertUserOfErrors(response.FailedUpdatedItems);

                // Failed items kept their old value, so they are left out of the undo.
                foreach (var failedUpdatedItem in response.FailedUpdatedItems)
                {
                    // If items A and B are sent and B fails, the reverse step restores only A.
                    _undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
                }
            }

            // This is returned even on partial failure, and the new instance's undo list is these
            // requests, failed ids included.
            return _updateOperationFactory(LockScope, _undoRequests, _requests);
        }
    }
}
