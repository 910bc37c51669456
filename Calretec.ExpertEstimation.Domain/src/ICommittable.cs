using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain
{
    /// <summary>
    /// A callback that's invoked only once committed or when the finializer is invoked, unless committed
    /// </summary>
    public delegate void CommittedCallback(bool wasCommitted, ISet<Guid> dirtyShardIds);

    /// <summary>
    /// OnCommitting callbacks take no arguments. OnCommitted callbacks receive whether a commit
    /// happened and the ids of the dirty shards.
    /// </summary>
    public interface ICommittable
    {
        void OnCommitting(Action callback);

        void OnCommitted(CommittedCallback callback);
    }
}
