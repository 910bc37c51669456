/*
 * Undoes a pro-rata of resource quantities by pasting the resources' earlier state back in one
 * Paste call, while the resources named in the quantity requests are locked. The undo is a new
 * ProrataOperation with the same quantity requests, so a redo runs the pro-rata again from those
 * requests instead of replaying stored values.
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
    /// <summary>
    /// Undoes a resource quantity pro-rata: the resources as they were before it are pasted back
    /// over the changed ones. Its own undo runs the pro-rata again.
    /// </summary>
    public class RevertProrataOperation : ReversibleResourceOperation
    {
        public delegate RevertProrataOperation Factory(Guid lockScope, IEnumerable<UpdateQuantityRequestDto> requests,
            List<ResourcePasteRequestDto> originalResources);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly ProrataOperation.Factory _prorataOperationFactory;
        private readonly IEnumerable<UpdateQuantityRequestDto> _requests;
        private readonly List<ResourcePasteRequestDto> _originalResources;

        public RevertProrataOperation(IResourceCommandService resourceCommandService,
            IResourceProvider resourceProvider,
            ILockManager lockManager,
            ProrataOperation.Factory prorataOperationFactory,
            Guid lockScope,
            IEnumerable<UpdateQuantityRequestDto> requests,
            List<ResourcePasteRequestDto> originalResources) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _prorataOperationFactory = prorataOperationFactory;
            // A null sequence becomes empty, which leaves nothing to lock.
            _requests = requests ?? Enumerable.Empty<UpdateQuantityRequestDto>();
            // A null list becomes an empty list, so the paste request is never built from null.
            _originalResources = originalResources ?? new List<ResourcePasteRequestDto>();
        }

        /// <summary>
        /// Evaluated again on each read, with one entry per request: requests for resources A and B
        /// lock A and B.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // ToList gives the request its own list, so the list sent is not the stored one.
            _resourceCommandService.Paste(new PasteRequest
            {
                Resources = _originalResources.ToList()
            });

            // The same request sequence is handed on, so the redo and any further undo share it.
            return _prorataOperationFactory(LockScope, _requests);
        }
    }
}
