using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    /// <summary>
    /// Base for matrix operations: the server call in ExecuteWithLocks runs inside
    /// PerformRequestWithLocks for the matrices in IdsToLock, under this LockScope.
    /// </summary>
    public abstract class ReversibleMatricesWithLockingOperation : ReversibleOperationBase
    {
        private readonly ILockManager _lockManager;

        protected ReversibleMatricesWithLockingOperation(IClientEventBroker clientEventBroker, ILockManager lockManager, Guid lockScope) : base(lockScope)
        {
            ClientEventBroker = clientEventBroker;
            _lockManager = lockManager;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Ids of the matrices that must be locked for the call.
        /// </summary>
        protected abstract IReadOnlyCollection<Guid> IdsToLock { get; }

        public override ReversibleOperationResult OnExecute()
        {
            IReversibleOperation successfulOperation = null;

            // Any rejected lock fails the whole operation with a message instead of a reverse
            // operation.
            var rejectedLocks = _lockManager.PerformRequestWithLocks(() =>
            {
                successfulOperation = ExecuteWithLocks();
            }, LockScope, IdsToLock).Any();

            if (rejectedLocks)
            {
                return new ReversibleOperationResult("This operation cannot be performed while the matrices are being edited.");
            }

            return new ReversibleOperationResult(successfulOperation);
        }

        protected abstract IReversibleOperation ExecuteWithLocks();
    }
}
