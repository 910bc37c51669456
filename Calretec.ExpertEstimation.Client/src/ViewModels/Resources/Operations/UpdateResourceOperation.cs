/*
 * Sends field updates for resources in one Update call under this lock scope, while the updated
 * resources are locked. Each instance holds the update requests and a second array of requests
 * carrying the old values. The undo is a new instance with the two arrays swapped, passed by
 * reference rather than copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Sends field updates of resources while they are locked. Undo sends the old values, and its
    /// own undo the new ones again.
    /// </summary>
    public class UpdateResourceOperation : ReversibleResourceOperation
    {
        /// <summary>
        /// updates and undos are parallel arrays of requests; UpdateResourceOperationBuilder fills
        /// them with one request per resource.
        /// </summary>
        public delegate UpdateResourceOperation Factory(Guid lockScope, UpdateResourceRequest[] updates, UpdateResourceRequest[] undos);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly Factory _undoFactory;
        private readonly UpdateResourceRequest[] _updates;
        private readonly UpdateResourceRequest[] _undos;

        public UpdateResourceOperation(IResourceCommandService resourceCommandService,
            IResourceProvider resourceProvider,
            ILockManager lockManager,
            Factory undoFactory,
            Guid lockScope,
            UpdateResourceRequest[] updates,
            UpdateResourceRequest[] undos) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _undoFactory = undoFactory;
            _updates = updates;
            _undos = undos;
        }

        /// <summary>
        /// Distinct keeps one lock per resource even when several requests target the same id.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _updates.Select(u => u.Id).Distinct().ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // Only the forward requests are sent, and the lock scope goes with the request as well
            // as to the lock manager.
            _resourceCommandService.Update(new UpdateRequest
            {
                LockScope = LockScope,
                Requests = _updates.ToList()
            });

            // The arrays are swapped: the undo sends _undos and keeps _updates as its own undo.
            return _undoFactory(LockScope, _undos, _updates);
        }
    }
}
