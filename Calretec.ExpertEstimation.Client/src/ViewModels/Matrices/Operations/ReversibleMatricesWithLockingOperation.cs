using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    /// <summary>
    /// Base for matrix operations: the locking call of ReversibleScheduleItemWithLockingOperation,
    /// with the matrices in IdsToLock.
    /// </summary>
    public abstract class ReversibleMatricesWithLockingOperation : ReversibleScheduleItemWithLockingOperation
    {
        protected ReversibleMatricesWithLockingOperation(IClientEventBroker clientEventBroker, ILockManager lockManager, Guid lockScope)
            : base(clientEventBroker, lockManager, lockScope)
        {
        }

        protected override string ItemsBeingEditedMessage => "This operation cannot be performed while the matrices are being edited.";
    }
}
