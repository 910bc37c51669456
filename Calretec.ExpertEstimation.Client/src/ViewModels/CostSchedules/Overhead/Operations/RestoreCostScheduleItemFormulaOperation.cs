/*
 * Reverses a formula update. With the items locked, it sends each item's stored previous state to
 * the server's restore call together with the update's undoable operation id. It then returns a
 * new update operation built from the original formula requests, so the change can be applied
 * again. Null inputs become empty lists, and with no previous states nothing is sent and no redo
 * is returned.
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
    /// <summary>
    /// Undoes a formula update: sends the items' states from before the update back to the
    /// server with the update's undoable operation id. Its reverse sends the original formula
    /// requests again.
    /// </summary>
    public class RestoreCostScheduleItemFormulaOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly UpdateCostScheduleItemFormulaOperation.Factory _updateOperationFactory;
        /// <summary>
        /// Materialized from the caller's sequence; it supplies both the ids to lock and the
        /// restore payload.
        /// </summary>
        private readonly IReadOnlyList<OverheadCostScheduleItemPreviousStateForFormulaProrataDto> _originalCostScheduleItems;
        private readonly List<UpdateOverheadCostScheduleItemFormulaRequestDto> _requests;
        private readonly Guid _undoableOperationId;

        /// <summary>
        /// Delegate with the per-call constructor arguments; originalCostScheduleItems and requests
        /// may be null.
        /// </summary>
        public delegate RestoreCostScheduleItemFormulaOperation Factory(
            Guid lockScope,
            IEnumerable<OverheadCostScheduleItemPreviousStateForFormulaProrataDto> originalCostScheduleItems,
            List<UpdateOverheadCostScheduleItemFormulaRequestDto> requests,
            Guid undoableOperationId);

        public RestoreCostScheduleItemFormulaOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            UpdateCostScheduleItemFormulaOperation.Factory updateOperationFactory,
            Guid lockScope,
            IEnumerable<OverheadCostScheduleItemPreviousStateForFormulaProrataDto> originalCostScheduleItems,
            List<UpdateOverheadCostScheduleItemFormulaRequestDto> requests,
            Guid undoableOperationId)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _originalCostScheduleItems = (originalCostScheduleItems ?? Enumerable.Empty<OverheadCostScheduleItemPreviousStateForFormulaProrataDto>()).ToList();
            _requests = requests ?? new List<UpdateOverheadCostScheduleItemFormulaRequestDto>();
            _undoableOperationId = undoableOperationId;
        }

        /// <summary>
        /// Locks the ids of the original items that the previous states belong to, not ids taken
        /// from the formula requests.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _originalCostScheduleItems.Select(i => i.OriginalCostScheduleItem.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With nothing to restore, returns Stop, so the formula requests are not offered as a
            // redo either.
            if (!_originalCostScheduleItems.Any())
            {
                return Stop;
            }

            // Each restore entry pairs an original item with the whole previous-state record it
            // came from; the redo below is returned whatever this call responds.
            _overheadCostScheduleCommandService.RestoreFormula(new OverheadCostScheduleItemFormulaRestoreRequest
            {
                RestoreFormulaRequests = _originalCostScheduleItems
                    .Select(i => new OverheadCostScheduleItemFormulaRestoreDto(i.OriginalCostScheduleItem, i))
                    .ToList(),
                UndoableOperationId = _undoableOperationId
            });

            // Passes a copy of the requests, so the redo holds its own list.
            return _updateOperationFactory(LockScope, _requests.ToList());
        }
    }
}
