/*
 * Deletes resources while they are locked. The base class runs ExecuteWithLocks inside the lock
 * manager over IdsToLock, and it turns a rejected lock into an error result instead of an undo.
 * The ids are cleaned once in the constructor and serve both as the lock set and as the delete
 * list. The undo is a ReInsertResourcesOperation over the models the delete returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Deletes resources; the server returns what it needs to insert them again, which the undo
    /// uses.
    /// </summary>
    public class RemoveResourcesOperation : ReversibleResourceOperation
    {
        public delegate RemoveResourcesOperation Factory(Guid lockScope, Guid[] resourceIds);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly ReInsertResourcesOperation.Factory _reInsertOperationFactory;
        private readonly Guid[] _resourceIds;

        public RemoveResourcesOperation(IResourceCommandService resourceCommandService,
            IResourceProvider resourceProvider,
            ILockManager lockManager,
            ReInsertResourcesOperation.Factory reInsertOperationFactory,
            Guid lockScope,
            Guid[] resourceIds) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _reInsertOperationFactory = reInsertOperationFactory;
            // A null array becomes empty and duplicates are dropped, so [A, B, A] locks and
            // deletes A and B once each.
            _resourceIds = (resourceIds ?? Array.Empty<Guid>()).Distinct().ToArray();
        }

        /// <summary>
        /// Locks exactly the resources that will be deleted.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _resourceIds;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = _resourceCommandService.Delete(new DeleteRequest
            {
                IdsToRemove = _resourceIds.ToList()
            });

            // Returned as the bare operation; the base class wraps it into the result, but only
            // when no lock was rejected.
            return _reInsertOperationFactory(LockScope, response.ReInsertModels.ToArray());
        }
    }
}
