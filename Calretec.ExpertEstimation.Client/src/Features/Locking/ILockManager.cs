/*
 * Manages locks by record id. It checks local locks outside a given scope, acquires and releases
 * single locks or sets of locks, sets the known locks, and performs a request together with a lock
 * scope and record ids.
 */
using Calretec.ExpertEstimation.Dtos.Locks;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.Locking
{
    public interface ILockManager
    {
        /// <summary>
        /// exceptLockScope names a scope whose locks are left out of the check; the single-record
        /// overload returns one lock instead of an array.
        /// </summary>
        Dtos.Locks.LockDto[] CheckLocalLocks(IReadOnlyCollection<Guid> recordIds, Guid exceptLockScope);
        Dtos.Locks.LockDto CheckLocalLocks(Guid recordId, Guid exceptLockScope);
        Dtos.Locks.LockDto Acquire(Guid recordId, Guid lockScope);
        Dtos.Locks.AcquireLockResultDto Acquire(IReadOnlyCollection<Guid> recordIds, Guid lockScope);
        void Release(Dtos.Locks.LockDto lockDto);
        void Release(IReadOnlyCollection<Dtos.Locks.LockDto> locks);
        void SetLocks(IReadOnlyCollection<Dtos.Locks.LockDto> locks);
        ICollection<Dtos.Locks.LockDto> AllLocks { get; }
        IReadOnlyCollection<Guid> PerformRequestWithLocks(Action request, Guid lockScope, IReadOnlyCollection<Guid> recordIds);
    }
}
