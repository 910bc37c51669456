/*
 * Base for TakeOff set operations. OnExecute asks the lock manager to run the subclass's
 * ExecuteWithLocks while holding locks on IdsToLock within LockScope. It then wraps the outcome in
 * a ReversibleOperationResult: an error message if any lock was rejected, otherwise the inverse
 * operation that the subclass returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public abstract class ReversibleTakeOffSetOperation : ReversibleOperationBase
    {
        private readonly ILockManager _lockManager;

        protected ReversibleTakeOffSetOperation(ITakeOffSetCommandService takeOffSetCommandService, IClientEventBroker clientEventBroker, ILockManager lockManager, Guid lockScope) : base(lockScope)
        {
            TakeOffSetCommandService = takeOffSetCommandService;
            _lockManager = lockManager;
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; private set; }

        protected ITakeOffSetCommandService TakeOffSetCommandService { get; }

        /// <summary>
        /// Read once per execution and passed to the lock manager; an empty collection requests no
        /// id locks.
        /// </summary>
        protected abstract IReadOnlyCollection<Guid> IdsToLock { get; }

        public override ReversibleOperationResult OnExecute()
        {
            // The callback returns nothing, so the inverse is captured in this local.
            IReversibleOperation successfulOperation = null;

            // The lock manager returns a collection, and any entry in it is treated as a rejected
            // lock.
            var rejectedLocks = _lockManager.PerformRequestWithLocks(() =>
            {
                successfulOperation = ExecuteWithLocks();
            }, LockScope, IdsToLock).Any();

            if (rejectedLocks)
            {
                // When a lock is rejected, only this message is returned and any captured inverse
                // is discarded.
                return new ReversibleOperationResult("This operation cannot be performed while TakeOff Sets are being edited.");
            }

            return new ReversibleOperationResult(successfulOperation);
        }

        /// <summary>
        /// Subclasses do their server work here and return the operation that reverses it, or Stop.
        /// </summary>
        protected abstract IReversibleOperation ExecuteWithLocks();
    }
}
