/*
 * Sends quantity updates for overhead cost schedule items while those items are locked. It returns
 * an undo built from the requests, the server's record of the items' previous state and the
 * undoable operation id. Failed items are shown to the user but do not stop the undo from being
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Changes the quantities of overhead cost schedule items, pro-rating their estimates where the
    /// request asks for it. The undo restores the items' previous state.
    /// </summary>
    public class ProrataOperation : ReversibleScheduleItemWithLockingOperation
    {
        public delegate ProrataOperation Factory(Guid lockScope, IEnumerable<UpdateQuantityRequestDto> requests);

        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly RevertProrataOperation.Factory _revertOperationFactory;
        private readonly IEnumerable<UpdateQuantityRequestDto> _requests;

        public ProrataOperation(IClientEventBroker clientEventBroker, ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            RevertProrataOperation.Factory revertOperationFactory,
            Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests) : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _revertOperationFactory = revertOperationFactory;
            // Materialized once, so the lock ids, the server request and the undo all use the same
            // items; null becomes an empty array.
            _requests = requests?.ToArray() ?? Array.Empty<UpdateQuantityRequestDto>();
        }

        /// <summary>
        /// Locks by the Id of each request, so the locked ids are those of the items being updated.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = _overheadCostScheduleCommandService.UpdateQuantity(new UpdateOverheadCostScheduleQuantityRequest
            {
                UpdateQuantityRequests = _requests.ToList()
            });

            // The alert runs only when the response lists at least one failed item; a null list
            // counts as none.
            if (response.FailedUpdatedItems?.Any() == true)
            {
                ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);
            }

            // The full request list goes to the undo, including any items that failed.
            return _revertOperationFactory(LockScope, _requests, response.OriginalCostScheduleItems, response.UndoableOperationId);
        }
    }
}
