/*
 * Puts back cost estimates that a clear removed from group resources, and holds locks on those
 * resources during the call. It stores the estimates to restore, keyed by group resource id, and
 * the original clear request; the lock set is taken from that request. After the revert call the
 * undo is a fresh ClearCostEstimateLinesOperation with the same request, so a redo clears the same
 * group resources again.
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
    /// Undo of ClearCostEstimateLinesOperation: puts back the estimates the clear returned for each
    /// group resource, while those resources are locked. Redo clears them again with the original
    /// request.
    /// </summary>
    public class RevertClearCostEstimateLinesOperation : ReversibleResourceOperation
    {
        /// <summary>
        /// The dictionary maps a group resource id to the estimate to restore; the request is the
        /// one the clear ran with.
        /// </summary>
        public delegate RevertClearCostEstimateLinesOperation Factory(Guid lockScope,
            Dictionary<Guid, CostEstimateDto> restoreEstimatePerGroupResource,
            GroupResourceClearCostEstimateRequest request);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly ClearCostEstimateLinesOperation.Factory _clearOperationFactory;
        private readonly Dictionary<Guid, CostEstimateDto> _restoreEstimatePerGroupResource;
        private readonly GroupResourceClearCostEstimateRequest _request;
        private readonly Guid[] _ids;

        public RevertClearCostEstimateLinesOperation(IResourceProvider resourceProvider,
            ILockManager lockManager,
            IResourceCommandService resourceCommandService,
            ClearCostEstimateLinesOperation.Factory clearOperationFactory,
            Guid lockScope,
            Dictionary<Guid, CostEstimateDto> restoreEstimatePerGroupResource,
            GroupResourceClearCostEstimateRequest request) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _clearOperationFactory = clearOperationFactory;
            _restoreEstimatePerGroupResource = restoreEstimatePerGroupResource;
            _request = request;
            // The ids are copied into an array once, at construction, so later changes to the
            // request's GroupResourceIds do not change what gets locked.
            _ids = request.GroupResourceIds.ToArray();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _ids;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // The dictionary is passed as stored, not copied. The next step is built from stored
            // state alone, not from anything this call returns.
            _resourceCommandService.RevertClearCostEstimateLines(new RevertGroupResourceClearCostEstimateLinesRequest
            {
                RestoreEstimatePerGroupResource = _restoreEstimatePerGroupResource
            });

            // A redo reuses the original request object.
            return _clearOperationFactory(LockScope, _request);
        }
    }
}
