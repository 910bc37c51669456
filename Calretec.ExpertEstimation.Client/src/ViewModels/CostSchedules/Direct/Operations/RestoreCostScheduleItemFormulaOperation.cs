/*
 * Undoes a formula update by restoring the item states that the server saved before that update.
 * Under locks on the saved items' ids, it builds one restore DTO per saved state from the state
 * and its original item. It sends them all in a single RestoreFormula call and does not read the
 * response. Its reverse is an UpdateCostScheduleItemFormulaOperation built from the formula
 * requests. When that update runs again, it builds a fresh restore of this type from the states
 * the server returns then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    /// <summary>
    /// Undoes a formula update: sends the items' states from before the update back to the
    /// server. Its reverse sends the original formula requests again.
    /// </summary>
    public class RestoreCostScheduleItemFormulaOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly UpdateCostScheduleItemFormulaOperation.Factory _updateOperationFactory;
        /// <summary>
        /// Copied into a list at construction, with null turned into an empty list. Whether this
        /// list is empty decides whether the operation does anything.
        /// </summary>
        private readonly IReadOnlyList<DirectCostScheduleItemPreviousStateForFormulaProrataDto> _originalCostScheduleItems;
        private readonly List<UpdateDirectCostScheduleItemFormulaRequestDto> _requests;

        public delegate RestoreCostScheduleItemFormulaOperation Factory(
            Guid lockScope,
            IEnumerable<DirectCostScheduleItemPreviousStateForFormulaProrataDto> originalCostScheduleItems,
            List<UpdateDirectCostScheduleItemFormulaRequestDto> requests);

        public RestoreCostScheduleItemFormulaOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            UpdateCostScheduleItemFormulaOperation.Factory updateOperationFactory,
            Guid lockScope,
            IEnumerable<DirectCostScheduleItemPreviousStateForFormulaProrataDto> originalCostScheduleItems,
            List<UpdateDirectCostScheduleItemFormulaRequestDto> requests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _originalCostScheduleItems = (originalCostScheduleItems ?? Enumerable.Empty<DirectCostScheduleItemPreviousStateForFormulaProrataDto>()).ToList();
            // Kept by reference, with null turned into a new empty list. It is only copied when
            // handed on.
            _requests = requests ?? new List<UpdateDirectCostScheduleItemFormulaRequestDto>();
        }

        /// <summary>
        /// Lock ids come from the saved states, not from the requests. Each state's
        /// OriginalCostScheduleItem must be non-null, or this throws.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _originalCostScheduleItems.Select(i => i.OriginalCostScheduleItem.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With no saved states there is no server call, and Stop is returned in place of a
            // redo operation.
            if (!_originalCostScheduleItems.Any())
            {
                return Stop;
            }

            _directCostScheduleCommandService.RestoreFormula(new DirectCostScheduleItemFormulaRestoreRequest
            {
                RestoreFormulaRequests = _originalCostScheduleItems
                    .Select(i => new DirectCostScheduleItemFormulaRestoreDto(i.OriginalCostScheduleItem, i))
                    .ToList()
            });

            // A copy is passed because the update operation removes failed items from the list it
            // holds. The copy keeps this operation's _requests whole.
            return _updateOperationFactory(LockScope, _requests.ToList());
        }
    }
}
