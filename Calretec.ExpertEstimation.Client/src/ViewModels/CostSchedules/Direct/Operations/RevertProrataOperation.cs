/*
 * Undoes a quantity pro-rata with a single RestoreQuantity call. The call carries one restore DTO
 * per saved item state, built from the state's item id and the state itself. The returned
 * ProrataOperation, once run, produces new saved states and a new operation id for the next
 * revert. Locks are taken on the ids of the requests, the same ids the pro-rata locked. Unlike the
 * formula restore, an empty list of saved states is still sent to the server.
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
    /// Undoes a direct cost schedule quantity pro-rata by restoring each item's saved state under
    /// the pro-rata's undoable operation id. Its own undo runs the pro-rata again.
    /// </summary>
    public class RevertProrataOperation : ReversibleScheduleItemWithLockingOperation
    {
        public delegate RevertProrataOperation Factory(Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests,
            IEnumerable<DirectCostScheduleItemPreviousStateForQuantityProrataDto> originalCostScheduleItems,
            Guid undoableOperationId);

        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly ProrataOperation.Factory _prorataOperationFactory;
        /// <summary>
        /// Not copied. The sequence is enumerated each time IdsToLock or ExecuteWithLocks runs, so
        /// a lazy sequence would be evaluated again each time.
        /// </summary>
        private readonly IEnumerable<UpdateQuantityRequestDto> _requests;
        /// <summary>
        /// Each entry's OriginalCostScheduleItem must be non-null, because its Id is read when the
        /// restore request is built.
        /// </summary>
        private readonly IEnumerable<DirectCostScheduleItemPreviousStateForQuantityProrataDto> _originalCostScheduleItems;
        /// <summary>
        /// Sent with the restore request so that the server can match the restore to the pro-rata
        /// call that produced these saved states.
        /// </summary>
        private readonly Guid _undoableOperationId;

        public RevertProrataOperation(IClientEventBroker clientEventBroker, ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            ProrataOperation.Factory prorataOperationFactory, Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests,
            IEnumerable<DirectCostScheduleItemPreviousStateForQuantityProrataDto> originalCostScheduleItems,
            Guid undoableOperationId)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _prorataOperationFactory = prorataOperationFactory;
            _requests = requests ?? Enumerable.Empty<UpdateQuantityRequestDto>();
            _originalCostScheduleItems = originalCostScheduleItems ?? Enumerable.Empty<DirectCostScheduleItemPreviousStateForQuantityProrataDto>();
            _undoableOperationId = undoableOperationId;
        }

        /// <summary>
        /// The ids come from the requests, not from the saved states. A request's item is locked
        /// even if the server returned no saved state for it.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            _directCostScheduleCommandService.RestoreQuantity(new DirectCostScheduleItemQuantityRestoreRequest
            {
                RestoreQuantityRequests = _originalCostScheduleItems
                    .Select(i => new DirectCostScheduleItemQuantityRestoreDto(i.OriginalCostScheduleItem.Id, i))
                    .ToList(),
                UndoableOperationId = _undoableOperationId
            });

            // The same requests are passed on. Redo therefore sends every original quantity change
            // again, including changes that failed the first time.
            return _prorataOperationFactory(LockScope, _requests);
        }
    }
}
