/*
 * Sets a locked or unlocked state on each child item of one parent. When LocksChangedClientMessage
 * arrives, Handle calls ApplyLocks. ApplyLocks looks up each child's local lock by its lock record
 * id within the parent's lock scope. A child counts as locked only if that lock's client is a
 * known connected client, and then the client's machine and user name become its LockedBy text.
 * After every child is updated it publishes LocksAppliedClientMessage; with no parent or no
 * children it returns without publishing.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;
using System.ComponentModel;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Locking;

public class LockingManager<TParent, TChild> : IHandle<LocksChangedClientMessage>
    where TParent : IHaveLockScope, IHaveChildItems<TChild>
    where TChild : class, ICanBeLocked, IHaveALockRecordId, INotifyPropertyChanged
{
    private readonly IConnectedClientManager _connectedClientManager;
    private readonly IClientEventBroker _clientEventBroker;
    private readonly ILockManager _lockManager;
    private readonly TParent _parent;

    public LockingManager(TParent parent, ILockManager lockManager, IConnectedClientManager connectedClientManager, IClientEventBroker clientEventBroker)
    {
        _parent = parent;
        _lockManager = lockManager;
        _connectedClientManager = connectedClientManager;
        _clientEventBroker = clientEventBroker;
    }
    
    [HandleInBackground]
    public void Handle(LocksChangedClientMessage message)
    {
        Log.Verbose("LockingManager [Parent:{parentWithLockscope}, Lockscope: {parentLockscope}] - LocksChanged", _parent.GetType().Name, _parent.LockScope);
        ApplyLocks();
    }

    public void ApplyLocks()  
    {
        if (_parent == null)
        {
            return;
        }

        // ToArray gives the loop its own array, so changes to Items during the pass do not affect
        // it. A null Items becomes an empty array, and the method then returns early.
        var parentItems = _parent.Items?.ToArray() ?? [];
        if (parentItems.IsNullOrEmpty())
        {
            return;
        }
        
        Log.Verbose("LockingManager [Parent:{parentWithLockscope}, Lockscope: {parentLockscope}] - ApplyLocks to {numberOfItems} Items", _parent.GetType().Name, _parent.LockScope, parentItems.Length);

        foreach (var child in parentItems)
        {
            if (child == null)
            {
                Log.Warning("Null child encountered when applying locks to parent: {Parent}", _parent?.GetType().Name ?? "Unknown");
                continue;
            }
            // Every child is reset on each pass. With no local lock, or with a lock whose client
            // is not among the connected clients, it ends unlocked and LockedBy is null.
            var isLocked = false;
            string lockedBy = null;
            // Check Local Locks
            var lockDto = _lockManager.CheckLocalLocks(child.LockRecordId, _parent.LockScope);
            if (lockDto is not null)
            {
                var connectedClientDto = _connectedClientManager.GetClient(lockDto.ClientId);
                if (connectedClientDto is not null)
                {
                    isLocked = true;
                    // For machine M and user U this yields "[M] U". A null Machine or UserName
                    // falls back to the Unknown text.
                    lockedBy = $"[{connectedClientDto?.Machine ?? "Unknown Machine"}] {connectedClientDto?.UserName ?? "Unknown User"}";
                }
            }

            ((IHaveLockStatus)child).SetIsLocked(isLocked);
            ((ICanBeLocked)child).SetLockedBy(lockedBy);
        }

        // Published once per pass, after all children are set, even if no child's state changed.
        _clientEventBroker.PublishClientMessage(new LocksAppliedClientMessage());
    }
}
