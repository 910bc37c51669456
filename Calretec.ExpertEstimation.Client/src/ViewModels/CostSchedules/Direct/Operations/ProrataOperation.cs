/*
 * Runs a pro-rata of schedule item quantities as one step that can be undone and redone. Under
 * locks on every requested item, it sends all quantity requests in one UpdateQuantity call and
 * shows the user any items the server lists as failed. It then returns a RevertProrataOperation
 * built from three things: the same requests, the item states the server saved before the change,
 * and the server's undoable operation id. That revert builds a new ProrataOperation from the same
 * requests, so undo and redo alternate between the two types under one lock scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    /// <summary>
    /// Changes the quantities of direct cost schedule items, pro-rating their estimates where the
    /// request asks for it. The undo restores the items' previous state.
    /// </summary>
    public class ProrataOperation : ReversibleScheduleItemWithLockingOperation
    {
        public delegate ProrataOperation Factory(Guid lockScope, IEnumerable<UpdateQuantityRequestDto> requests);

        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly RevertProrataOperation.Factory _revertOperationFactory;
        private readonly IEnumerable<UpdateQuantityRequestDto> _requests;

        public ProrataOperation(IClientEventBroker clientEventBroker, ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            RevertProrataOperation.Factory revertOperationFactory,
            Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests) : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _revertOperationFactory = revertOperationFactory;
            // A null sequence becomes an empty array. ToArray runs a lazy query once, so IdsToLock
            // and the server call see the same items even if the caller's sequence changes later.
            _requests = requests?.ToArray() ?? Array.Empty<UpdateQuantityRequestDto>();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = _directCostScheduleCommandService.UpdateQuantity(new UpdateDirectCostScheduleQuantityRequest
            {
                UpdateQuantityRequests = _requests.ToList()
            });

            // FailedUpdatedItems may be null. Then the expression yields null, which is not true,
            // so no alert is shown.
            if (response.FailedUpdatedItems?.Any() == true)
            {
                ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);
            }

            // The revert is built even after a partial failure, and it gets every request,
            // including ones the server rejected.
            return _revertOperationFactory(LockScope, _requests, response.OriginalCostScheduleItems, response.UndoableOperationId);
        }
    }
}
