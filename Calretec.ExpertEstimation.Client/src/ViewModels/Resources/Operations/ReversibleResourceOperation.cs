using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Base for resource operations: the server call in ExecuteWithLocks runs while the resources
    /// in IdsToLock are locked under this lock scope.
    /// </summary>
    public abstract class ReversibleResourceOperation : ReversibleOperationBase
    {
        private readonly ILockManager _lockManager;

        protected ReversibleResourceOperation(IResourceProvider resourceProvider, ILockManager lockManager, Guid lockScope) : base(lockScope)
        {
            ResourceProvider = resourceProvider;
            _lockManager = lockManager;
        }

        protected IResourceProvider ResourceProvider { get; }

        /// <summary>
        /// Ids of the resources that must be locked for the call.
        /// </summary>
        protected abstract IReadOnlyCollection<Guid> IdsToLock { get; }

        public override ReversibleOperationResult OnExecute()
        {
            IReversibleOperation successfulOperation = null;

            var rejectedLocks = _lockManager.PerformRequestWithLocks(() =>
            {
                successfulOperation = ExecuteWithLocks();
            }, LockScope, IdsToLock).Any();

            if (rejectedLocks)
            {
                return new ReversibleOperationResult("This operation cannot be performed while the resources are being edited.");
            }

            return new ReversibleOperationResult(successfulOperation);
        }

        protected abstract IReversibleOperation ExecuteWithLocks();
    }
}
