/*
 * A lockable sub-item that combines lock status, lock scope, lock record id and read-only support,
 * and adds the lock scope of its parent.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    public interface IUseASharedSubItemLockingBehaviour : ICanBeLocked, IHaveLockStatus, IHaveLockScope, IHaveALockRecordId, ISupportReadOnly
    {
        Guid ParentLockScope { get; }
    }
}
