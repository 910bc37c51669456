using System;
using System.Collections.Generic;
using M = Calretec.ExpertEstimation.Dtos.Locks;

namespace Calretec.ExpertEstimation.Domain.Locking
{
    /// <summary>
    /// Record locks scoped to a project and owned by a client id. A client's locks are tied to that
    /// id and can be released all at once through ReleaseAllOwned.
    /// </summary>
    public interface ILockManager
    {
        /// <summary>
        /// Acquires locks for the provided recordIds. Locks are mutually exclusive and are only be acquired if no
        /// previous locks exist.
        /// </summary>
        /// <param name="recordIds">A collection of recordIds to lock</param>
        /// <param name="projectId">The id of the project</param>
        /// <param name="clientId">The id of the acquiring client.</param>
        /// <param name="lockScope">A user-defined value indicating the lock type / scope.</param>
        /// <returns>An enumeration value that tells the caller if the acquire succeeded.</returns>
        AcquireLockResult Acquire(Guid[] recordIds, Guid projectId, int clientId, Guid lockScope);

        /// <summary>
        /// Returns all of the locks for the specified project.
        /// </summary>
        M.LockDto[] GetLocksForProject(Guid projectId);

        /// <summary>
        /// Releases the locks specified.
        /// </summary>
        void Release(Guid[] lockIds);

        /// <summary>
        /// Releases all the held locks for a given client.
        /// </summary>
        void ReleaseAllOwned(int clientId);

        /// <summary>
        /// Indicates if a record has a lock with the given lockScope.
        /// </summary>
        bool IsLockedBy(Guid recordId, Guid lockScope);

        /// <summary>
        /// Indicates if a record has any lock.
        /// </summary>
        bool IsLocked(Guid recordId);

        /// <summary>
        /// All the active locks
        /// </summary>
        IEnumerable<M.LockDto> AllLocks { get; }
    }
}
