/*
 * Queues actions to run before a commit and callbacks to run after it; each callback receives
 * whether the commit happened and the dirty shard ids.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public delegate void CommittedCallback(bool wasCommitted, ISet<Guid> dirtyShardIds);

    public interface ICommittable
    {
        void AddActionBeforeCommit(Action callback);
        void AddActionAfterCommit(CommittedCallback callback);
    }
}
