/*
 * Undoes a paste of cost estimate lines. Under locks on the parents of the pasted schedule items,
 * it sends both maps in one RevertCostEstimateLinesPaste call and does not read the response. For
 * each schedule item, one map gives the line ids to remove and the other gives the estimate to put
 * back. It then returns a PasteCostEstimateLinesOperation built from the original paste request,
 * so redo pastes the same lines again. The maps and the request are kept as given, not copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    [ExecutesInBackground("Pasting...", AllowInteraction = false)]
    public class RevertCostEstimateLinesPasteOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly PasteCostEstimateLinesOperation.Factory _pasteOperationFactory;
        private readonly DirectCostScheduleCostEstimatePasteRequest _request;
        /// <summary>
        /// Keyed by schedule item id. Each value lists the ids of the lines the server should
        /// remove from that item.
        /// </summary>
        private readonly IDictionary<Guid, Guid[]> _lineIdsToRemovePerScheduleItem;
        /// <summary>
        /// Keyed by schedule item id. Each value is the whole estimate the server should put back
        /// on that item.
        /// </summary>
        private readonly IDictionary<Guid, CostEstimateDto> _restoreEstimatePerScheduleItem;
        /// <summary>
        /// Parent ids of the pasted schedule items, worked out once at construction. These parents
        /// are what gets locked, not the items themselves.
        /// </summary>
        private readonly Guid[] _parentIds;

        public RevertCostEstimateLinesPasteOperation(IClientEventBroker clientEventBroker,
            ILockManager lockManager, IDirectCostScheduleCommandService directCostScheduleCommandService,
            PasteCostEstimateLinesOperation.Factory pasteOperationFactory, Guid lockScope,
            IDictionary<Guid, Guid[]> lineIdsToRemovePerScheduleItem,
            IDictionary<Guid, CostEstimateDto> restoreEstimatePerScheduleItem,
            DirectCostScheduleCostEstimatePasteRequest request) : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _pasteOperationFactory = pasteOperationFactory;
            _lineIdsToRemovePerScheduleItem = lineIdsToRemovePerScheduleItem;
            _restoreEstimatePerScheduleItem = restoreEstimatePerScheduleItem;
            _request = request;
            // The request and its ScheduleItems are read here, so a null value throws during
            // construction, not during execution. Items that share a parent give repeated ids. For
            // example, three pasted items under one parent yield that parent's id three times.
            _parentIds = _request.ScheduleItems.Select(cs => cs.ParentId).ToArray();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _parentIds;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // The request fields are concrete Dictionary types, so both maps must be passed in as
            // Dictionary instances. Any other IDictionary implementation throws
            // InvalidCastException here, after the locks are already held.
            _directCostScheduleCommandService.RevertCostEstimateLinesPaste(
                new RevertDirectCostScheduleCostEstimateLinesPasteRequest
                {
                    RestoreEstimatePerItem = (Dictionary<Guid, CostEstimateDto>)_restoreEstimatePerScheduleItem,
                    LineIdsToRemovePerScheduleItem =
                        (Dictionary<Guid, Guid[]>)_lineIdsToRemovePerScheduleItem
                });

            // Redo reuses the original paste request under the same lock scope.
            return _pasteOperationFactory(LockScope, _request);
        }

        public delegate RevertCostEstimateLinesPasteOperation Factory(Guid lockScope,
            IDictionary<Guid, Guid[]> lineIdsToRemovePerScheduleItem,
            IDictionary<Guid, CostEstimateDto> restoreEstimatePerScheduleItem,
            DirectCostScheduleCostEstimatePasteRequest request);
    }
}
