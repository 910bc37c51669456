/*
 * Undoes a quantity prorata on overhead cost schedule items by restoring each item's saved
 * pre-prorata state through the command service. It locks the ids of the prorata requests and
 * sends one restore request tagged with the undoable operation id. It then returns a
 * ProrataOperation built from the same requests, so the prorata can be redone.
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
    public class RevertProrataOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly ProrataOperation.Factory _prorataOperationFactory;
        /// <summary>
        /// The original prorata requests; their ids decide what is locked, and they are passed
        /// unchanged to the redo operation.
        /// </summary>
        private readonly IEnumerable<UpdateQuantityRequestDto> _requests;
        private readonly IEnumerable<OverheadCostScheduleItemPreviousStateForQuantityProrataDto> _originalCostScheduleItems;
        private readonly Guid _undoableOperationId;

        public RevertProrataOperation(IClientEventBroker clientEventBroker, ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            ProrataOperation.Factory prorataOperationFactory, Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests,
            IEnumerable<OverheadCostScheduleItemPreviousStateForQuantityProrataDto> originalCostScheduleItems,
            Guid undoableOperationId)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _prorataOperationFactory = prorataOperationFactory;
            _requests = requests;
            _originalCostScheduleItems = originalCostScheduleItems;
            _undoableOperationId = undoableOperationId;
        }

        /// <summary>
        /// Recomputed on each access from the requests, with one id per request in request order.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // Each restore entry is keyed by the saved item's id and carries the whole saved state
            // record; if there are no saved items, an empty restore list is sent.
            _overheadCostScheduleCommandService.RestoreQuantity(new OverheadCostScheduleItemQuantityRestoreRequest()
            {
                RestoreQuantityRequests =
                    _originalCostScheduleItems.Select(i => new OverheadCostScheduleItemQuantityRestoreDto(i.OriginalCostScheduleItem.Id, i)).ToList(),
                UndoableOperationId = _undoableOperationId
            });

            // Returned after the restore call as the redo step, with the same lock scope.
            return _prorataOperationFactory(LockScope, _requests);
        }

        public delegate RevertProrataOperation Factory(Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests,
            IEnumerable<OverheadCostScheduleItemPreviousStateForQuantityProrataDto> originalCostScheduleItems, Guid undoableOperationId);
    }
}
