/*
 * Applies quantity updates to a set of resources as a reversible operation. IdsToLock gives the
 * base class one id per request. ExecuteWithLocks sends every request in a single UpdateQuantity
 * call. It then returns a revert operation seeded with the same requests and the original
 * resources reported in the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class ProrataOperation : ReversibleResourceOperation
    {
        /// <summary>
        /// Only the lock scope and requests are supplied here; the services come through the
        /// constructor.
        /// </summary>
        public delegate ProrataOperation Factory(Guid lockScope, IEnumerable<UpdateQuantityRequestDto> requests);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly RevertProrataOperation.Factory _revertOperationFactory;
        private readonly IEnumerable<UpdateQuantityRequestDto> _requests;

        public ProrataOperation(
            IResourceCommandService resourceCommandService,
            IResourceProvider resourceProvider,
            ILockManager lockManager,
            RevertProrataOperation.Factory revertOperationFactory,
            Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _revertOperationFactory = revertOperationFactory;
            _requests = requests;
        }

        /// <summary>
        /// Rebuilt on every read from _requests, in request order; a repeated request id appears
        /// twice.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        /// <summary>
        /// Unlike the other operations here, it returns the reverse operation directly rather than
        /// wrapping it in a ReversibleOperationResult.
        /// </summary>
        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = _resourceCommandService.UpdateQuantity(new UpdateResourceQuantityRequest
            {
                UpdateQuantityRequests = _requests.ToList()
            });
            // The revert operation receives both the requests that were applied and the
            // OriginalResources returned by the update, under the same lock scope.
            return _revertOperationFactory(LockScope, _requests, response.OriginalResources);
        }
    }
}
