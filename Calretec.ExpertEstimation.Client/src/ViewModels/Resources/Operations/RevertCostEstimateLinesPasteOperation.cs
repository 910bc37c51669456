/*
 * Reverses a paste of cost estimate lines into group resources, and holds locks on their parent
 * resources during the call. One request does both parts: for each resource it removes the line
 * ids the paste added and restores the estimate the paste replaced. The undo is a new
 * PasteCostEstimateLinesOperation with the original paste request, so a redo pastes the same
 * request again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Undo of PasteCostEstimateLinesOperation: removes the lines the paste added to each group
    /// resource and restores the estimates it replaced, while the same parents are locked. Redo
    /// pastes again with the original request.
    /// </summary>
    [ExecutesInBackground("Pasting...", AllowInteraction = false)]
    public class RevertCostEstimateLinesPasteOperation : ReversibleResourceOperation
    {
        /// <summary>
        /// Both dictionaries are keyed by resource id: one lists the line ids to remove, the other
        /// holds the estimate to restore.
        /// </summary>
        public delegate RevertCostEstimateLinesPasteOperation Factory(Guid lockScope,
            Dictionary<Guid, Guid[]> lineIdsToRemovePerResource,
            Dictionary<Guid, CostEstimateDto> restoreEstimatePerResource,
            GroupResourceCostEstimatePasteRequest request);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly PasteCostEstimateLinesOperation.Factory _pasteOperationFactory;
        private readonly Dictionary<Guid, Guid[]> _lineIdsToRemovePerResource;
        private readonly Dictionary<Guid, CostEstimateDto> _restoreEstimatePerResource;
        private readonly GroupResourceCostEstimatePasteRequest _request;
        private readonly Guid[] _parentIds;

        public RevertCostEstimateLinesPasteOperation(IResourceProvider resourceProvider, ILockManager lockManager,
            IResourceCommandService resourceCommandService,
            PasteCostEstimateLinesOperation.Factory pasteOperationFactory, Guid lockScope,
            Dictionary<Guid, Guid[]> lineIdsToRemovePerResource,
            Dictionary<Guid, CostEstimateDto> restoreEstimatePerResource,
            GroupResourceCostEstimatePasteRequest request) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _pasteOperationFactory = pasteOperationFactory;
            _lineIdsToRemovePerResource = lineIdsToRemovePerResource;
            _restoreEstimatePerResource = restoreEstimatePerResource;
            _request = request;
            // The parent of each group resource is locked, not the group resource itself. With no
            // Distinct here, two group resources under parent P list P twice.
            _parentIds = _request.GroupResources.Select(gr => gr.ParentId).ToArray();
        }

        /// <summary>
        /// Returns the same array on every read, fixed at construction.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _parentIds;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // Removal and restore travel in one request, and both dictionaries are sent as stored.
            _resourceCommandService.RevertCostEstimateLinesPaste(new RevertCostEstimateLinesPasteRequest
            {
                RestoreEstimatePerResource = _restoreEstimatePerResource,
                LineIdsToRemovePerResource = _lineIdsToRemovePerResource
            });

            // A redo starts from the original paste request, not from any output of the revert
            // call.
            return _pasteOperationFactory(LockScope, _request);
        }
    }
}
