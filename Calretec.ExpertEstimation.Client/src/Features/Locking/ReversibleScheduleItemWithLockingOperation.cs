using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.Features.Locking
{
    /// <summary>
    /// Base for schedule item operations: the server call in ExecuteWithLocks runs inside
    /// PerformRequestWithLocks for the items in IdsToLock, under this LockScope.
    /// </summary>
    public abstract class ReversibleScheduleItemWithLockingOperation : ReversibleOperationBase
    {
        private readonly ILockManager _lockManager;

        protected ReversibleScheduleItemWithLockingOperation(IClientEventBroker clientEventBroker, ILockManager lockManager, Guid lockScope) : base(lockScope)
        {
            ClientEventBroker = clientEventBroker;
            _lockManager = lockManager;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Ids of the schedule items that must be locked for the call.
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
                return new ReversibleOperationResult(ItemsBeingEditedMessage);
            }

            return new ReversibleOperationResult(successfulOperation);
        }

        /// <summary>
        /// The refusal shown when another scope holds one of the locks.
        /// </summary>
        protected virtual string ItemsBeingEditedMessage => "This operation cannot be performed while the schedule items are being edited.";

        protected abstract IReversibleOperation ExecuteWithLocks();

        /// <summary>
        /// Shows the reasons of the items the server failed to update (the first 10).
        /// </summary>
        protected static void AlertUserOfErrors(IDictionary<Guid, string[]> failedItems)
        {
            Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.ReversibleScheduleItemOperation.AlertUserOfErrors(failedItems);
        }

        /// <summary>
        /// Shows the warnings of the items the server updated with warnings (the first 10).
        /// </summary>
        protected static void AlertUserOfWarnings(IDictionary<Guid, string[]> itemsWithWarnings)
        {
            if (itemsWithWarnings == null)
            {
                return;
            }

            foreach (var warning in itemsWithWarnings.Take(10))
            {
                Calretec.ExpertEstimation.ClientInfrastructure.Alerts.Alert.OfWarning("Update Item", string.Join(",\n", warning.Value ?? Array.Empty<string>()));
            }
        }
    }
}
