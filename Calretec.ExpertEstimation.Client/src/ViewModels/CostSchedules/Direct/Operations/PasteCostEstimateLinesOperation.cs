/*
 * Runs as a background operation under the base class's locking: IdsToLock names the ParentId of
 * every schedule item in the request. ExecuteWithLocks then sends the line paste, pastes any code
 * sets it returns and builds the undo operation from the response. When the paste reports failure,
 * the grouped errors are shown and Stop is returned in place of an undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    /// <summary>
    /// Pastes copied cost estimate lines into the estimates of direct schedule items, then the code
    /// allocations the paste returned. The undo removes the added lines and restores the estimates.
    /// </summary>
    [ExecutesInBackground("Pasting...", AllowInteraction = false)]
    public class PasteCostEstimateLinesOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly ICodeSetCommandService _codeSetCommandService;
        private readonly RevertCostEstimateLinesPasteOperation.Factory _revertOperationFactory;
        private readonly DirectCostScheduleCostEstimatePasteRequest _request;
        /// <summary>
        /// Computed once in the constructor, so the lock set is fixed; ParentIds are not
        /// deduplicated, so two items under one parent list it twice.
        /// </summary>
        private readonly Guid[] _parentIds;

        public PasteCostEstimateLinesOperation(IClientEventBroker clientEventBroker, ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService, ICodeSetCommandService codeSetCommandService,
            RevertCostEstimateLinesPasteOperation.Factory revertOperationFactory, Guid lockScope,
            DirectCostScheduleCostEstimatePasteRequest request) : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _codeSetCommandService = codeSetCommandService;
            _revertOperationFactory = revertOperationFactory;
            _request = request;
            // The schedule items whose estimates take the lines are locked.
            _parentIds = _request.ScheduleItems.Select(item => item.ParentId).ToArray();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _parentIds;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = _directCostScheduleCommandService.PasteCostEstimateLines(_request);

            if (!response.Success)
            {
                // Errors are grouped by Id: messages (A, x), (A, y) and (B, z) become A → [x, y]
                // and B → [z].
                AlertUserOfErrors(response.ErrorMessages.GroupBy(m => m.Id).ToDictionary(g => g.Key, g => g.Select(m => m.ErrorMessage).ToArray()));
                return Stop;
            }

            // Code sets go second because they use the paste context the line paste produced.
            if (response.CodeSetsPasteContext?.CodeSets?.Any() == true)
            {
                // Skipped when the context or its CodeSets is null or the list is empty; the code
                // set response is not checked.
                _codeSetCommandService.PasteCodeSets(new PasteCodeSetsRequest { PasteContext = response.CodeSetsPasteContext });
            }

            // The undo gets the same lock scope and the original request, plus this response's
            // per-item added lines and the estimates to restore.
            return _revertOperationFactory(LockScope, response.AddedLinesPerScheduleItem, response.RestoreEstimatePerScheduleItem, _request);
        }

        public delegate PasteCostEstimateLinesOperation Factory(Guid lockScope, DirectCostScheduleCostEstimatePasteRequest request);
    }
}
