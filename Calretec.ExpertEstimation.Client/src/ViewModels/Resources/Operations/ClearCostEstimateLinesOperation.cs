/*
 * Clears the cost estimate lines of one or more group resources while they are locked, and returns
 * an operation that restores them. The group resource ids in the request are copied to an array at
 * construction and exposed through IdsToLock. ExecuteWithLocks calls the command service, then
 * passes the restore data per group resource from the response, together with the original
 * request, to the revert factory.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class ClearCostEstimateLinesOperation : ReversibleResourceOperation
    {
        private readonly Guid[] _ids;
        private readonly GroupResourceClearCostEstimateRequest _request;
        private readonly IResourceCommandService _resourceCommandService;
        private readonly RevertClearCostEstimateLinesOperation.Factory _revertClearOperationFactory;

        public ClearCostEstimateLinesOperation(IResourceProvider resourceProvider,
            ILockManager lockManager,
            IResourceCommandService resourceCommandService,
            RevertClearCostEstimateLinesOperation.Factory revertClearOperationFactory,
            Guid lockScope,
            GroupResourceClearCostEstimateRequest request) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _revertClearOperationFactory = revertClearOperationFactory;
            _request = request;
            // ToArray takes a copy once, so later changes to the request's GroupResourceIds do not
            // change which ids are reported for locking.
            _ids = _request.GroupResourceIds.ToArray();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _ids;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = _resourceCommandService.ClearCostEstimateLines(_request);
            // The revert operation is returned as the IReversibleOperation itself, because this is
            // what the ExecuteWithLocks signature requires. It is not wrapped in a
            // ReversibleOperationResult.
            return _revertClearOperationFactory(LockScope, response.RestoreEstimatePerGroupResource, _request);
        }

        public delegate ClearCostEstimateLinesOperation Factory(Guid lockScope, GroupResourceClearCostEstimateRequest request);
    }
}
