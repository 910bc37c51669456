using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages;
using System.Runtime.CompilerServices;

namespace Calretec.ExpertEstimation.Infrastructure.Locking
{
    /// <summary>
    /// Keeps record locks in memory, guarded by locking the list itself; each lock belongs to a
    /// scope, and any record may hold one lock only.
    /// </summary>
    public class LockManager : ILockManager
    {
        private readonly IMessageSender _messageSender;
        private readonly List<LockDto> _locks = [];

        public LockManager(IMessageSender messageSender)
        {
            _messageSender = messageSender;
        }

        /// <summary>
        /// All of the currently acquired locks, intended to be used only in
        /// testing.
        /// </summary>
        public IEnumerable<LockDto> AllLocks => _locks;

        /// <summary>
        /// Attempts to acquire locks based on the record IDs and the lock scope requested.
        /// </summary>
        public AcquireLockResult Acquire(Guid[] recordIds, Guid projectId, int clientId, Guid lockScope)
        {
            AcquireLockResult result = new();
            lock (_locks)
            {
                // Acquisition is all or nothing: if any requested record is held under another
                // scope, nothing is taken and only the conflicts are returned.
                result.ExistingOutOfScopeLocks = [.. _locks
                    .Where(l => l.LockScope != lockScope && recordIds.Contains(l.RecordId))];

                if (result.ExistingOutOfScopeLocks.Any())
                {
                    return result;
                }

                // Records already locked in the same scope are skipped, so asking again gives no
                // duplicates; NewlyAcquiredLocks then holds only the new ones.
                result.NewlyAcquiredLocks = [.. recordIds
                        .Where(i => !_locks.Any(l => l.RecordId == i))
                        .Select(recordId =>
                            new LockDto(recordId, projectId, clientId, lockScope)
                        )
                    ];

                _locks.AddRange(result.NewlyAcquiredLocks);
            }

            // Client id 0 acquires without notifying anyone.
            if (clientId == 0)
                return result;

            // The project snapshot is read after the list lock is released, so it may already
            // include changes made by other threads.
            LockDto[] locksForProject = GetLocksForProject(projectId);

            // The send is not awaited; failures are logged under the given prefix and never reach
            // the caller.
            _ = _messageSender.SendMessageToAllSubscribersAsync(
                new LocksAcquiredMessage(projectId, result.NewlyAcquiredLocks, locksForProject),
                "[LM][Acquire]");

            return result;
        }

        /// <summary>
        /// Returns true if the specified ID is locked within the specified lock scope.
        /// </summary>
        public bool IsLockedBy(Guid recordId, Guid lockScope)
        {
            lock (_locks)
            {
                return _locks.Any(l => l.RecordId == recordId && l.LockScope == lockScope);
            }
        }

        /// <summary>
        /// Returns true if the specified ID is locked by the someone..
        /// </summary>
        public bool IsLocked(Guid recordId)
        {
            lock (_locks)
            {
                return _locks.Any(l => l.RecordId == recordId);
            }
        }

        /// <summary>
        /// Gets the locks for a project.
        /// </summary>
        public LockDto[] GetLocksForProject(Guid projectId)
        {
            lock (_locks)
            {
                LockDto[] locksForProject = _locks
                    .Where(l => l.ProjectId == projectId)
                    .ToArray();
                return locksForProject;
            }
        }

        /// <summary>
        /// Releases the locks given by their unique IDs.
        /// </summary>
        public void Release(Guid[] lockIds)
        {
            LockDto[] releasedLocks;

            lock (_locks)
            {
                // Ids that match no lock are ignored; if none match, nothing is sent.
                releasedLocks = _locks
                    .Where(l => lockIds.Contains(l.Id))
                    .ToArray();

                if (releasedLocks.Length != 0)
                {
                    _locks.RemoveRange(releasedLocks);
                }
            }

            if (releasedLocks.Length != 0)
            {
                // Messages go out after the lock is released, so the remaining locks are read
                // afresh.
                SendReleaseMessages(releasedLocks);
            }
        }

        /// <summary>
        /// Releases every lock held by the given client, in all projects.
        /// </summary>
        public void ReleaseAllOwned(int clientId)
        {
            LockDto[] releasedLocks;

            lock (_locks)
            {
                releasedLocks = _locks
                    .Where(l => l.ClientId == clientId)
                    .ToArray();

                if (releasedLocks.Length != 0)
                {
                    _locks.RemoveRange(releasedLocks);
                }
            }

            if (releasedLocks.Length != 0)
            {
                SendReleaseMessages(releasedLocks);
            }
        }

        /// <summary>
        /// Sends the release messages out to the connected clients.
        /// </summary>
        private void SendReleaseMessages(LockDto[] locks, [CallerMemberName]string memberName = "")
        {
            List<Message> messages = new();

            // One message per project, each carrying the released ids and the locks that project
            // still holds.
            var lockingGroups = locks.GroupBy(l => l.ProjectId);
            foreach (var projectIdGroup in lockingGroups)
            {
                Guid projectId = projectIdGroup.Key;
                Guid[] lockIdsReleased = [.. projectIdGroup.Select(l => l.Id)];
                LockDto[] locksForProject = GetLocksForProject(projectId);

                LocksReleasedMessage lrm = new(projectId, lockIdsReleased, locksForProject);
                messages.Add(lrm);
            }

            _ = _messageSender
                .SendMessagesToAllSubscribersAsync(
                    messages.ToArray(),
                    "[LM][" + memberName + "]");
        }
    }
}
