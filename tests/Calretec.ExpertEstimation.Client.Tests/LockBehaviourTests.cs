/*
 * Tests the screen lock behaviours against a fake lock manager that plays the server's answers and
 * records every acquire and release. Each test builds a screen for one record, attaches a
 * behaviour to it and calls Lock, Unlock and UnlockFromClose in turn. The first test expects that
 * a lock held by the screen is taken once and given back once. The second expects that a lock
 * refused because another client holds it leaves nothing to release and puts that client's user on
 * the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.MessageSubscription;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The screens' lock behaviour over a faked lock manager (the server's answers).
    /// </summary>
    public class LockBehaviourTests
    {
        /// <summary>
        /// Without interceptors, messages go straight to subscribers; each test gets a fresh broker
        /// because xUnit creates a new instance per test.
        /// </summary>
        private readonly ClientEventBroker _broker = new ClientEventBroker(new IMessageInterceptor[0]);

        /// <summary>
        /// The smallest view model that can be locked: its lock record is the one record passed in.
        /// </summary>
        private sealed class Screen : ViewModel
        {
            public Screen(IClientEventBroker broker, Guid recordId) : base(broker, null)
            {
                LockRecordId = recordId;
            }
        }

        /// <summary>
        /// Answers Acquire with the given result and records what is acquired and released.
        /// </summary>
        private sealed class FakeLockManager : ILockManager
        {
            /// <summary>
            /// Both Acquire calls return this same object, so each test fixes the server's answer
            /// before anything is locked.
            /// </summary>
            public AcquireLockResultDto Result { get; set; }
            public List<Guid> Acquired { get; } = new List<Guid>();
            public List<LockDto> Released { get; } = new List<LockDto>();

            /// <summary>
            /// The ids are recorded before the fixed result comes back, so a refused lock still
            /// shows up as an attempt.
            /// </summary>
            public AcquireLockResultDto Acquire(IReadOnlyCollection<Guid> recordIds, Guid lockScope)
            {
                Acquired.AddRange(recordIds);
                return Result;
            }

            public void Release(LockDto lockDto) => Released.Add(lockDto);
            public void Release(IReadOnlyCollection<LockDto> locks) => Released.AddRange(locks);
            /// <summary>
            /// Neither overload finds a local lock, so every lock request has to go through
            /// Acquire.
            /// </summary>
            public LockDto[] CheckLocalLocks(IReadOnlyCollection<Guid> recordIds, Guid exceptLockScope) => new LockDto[0];
            public LockDto CheckLocalLocks(Guid recordId, Guid exceptLockScope) => null;
            /// <summary>
            /// These members throw when called, so a behaviour that used them would fail the test.
            /// </summary>
            public LockDto Acquire(Guid recordId, Guid lockScope) => throw new NotSupportedException();
            public void SetLocks(IReadOnlyCollection<LockDto> locks) => throw new NotSupportedException();
            public ICollection<LockDto> AllLocks => throw new NotSupportedException();
            public IReadOnlyCollection<Guid> PerformRequestWithLocks(Action request, Guid lockScope, IReadOnlyCollection<Guid> recordIds) => throw new NotSupportedException();
        }

        [Fact]
        public void EditingLocksTheScreensRecordOnceAndUnlockGivesBackThatLock()
        {
            var recordId = Guid.NewGuid();
            var screen = new Screen(_broker, recordId);
            // The lock is in the screen's own scope, so it counts as the screen's lock and not as
            // another client's.
            var held = new LockDto(recordId, Guid.NewGuid(), 3, screen.LockScope);
            var lockManager = new FakeLockManager { Result = new AcquireLockResultDto { NewlyAcquiredLocks = new[] { held } } };
            var behaviour = new ViewModelLockBehaviour(lockManager, new ConnectedClientManager(), _broker);
            behaviour.Attach(screen);

            Assert.True(behaviour.Lock());
            // The second Lock is expected to succeed without asking again: Acquired ends up
            // holding the record id only once.
            Assert.True(behaviour.Lock());
            behaviour.Unlock();
            // Unlock followed by UnlockFromClose must still release only once, as the single entry
            // in Released shows.
            behaviour.UnlockFromClose();

            Assert.Equal(new[] { recordId }, lockManager.Acquired);
            Assert.Same(held, lockManager.Released.Single());
            Assert.Null(screen.LockedBy);
        }

        [Fact]
        public void RecordHeldByAnotherClientIsRefusedAndItsUserShown()
        {
            var recordId = Guid.NewGuid();
            var screen = new Screen(_broker, recordId);
            // The 7 matches the connected client's Id below, and the scope is new, so this lock
            // belongs to another client.
            var other = new LockDto(recordId, Guid.NewGuid(), 7, Guid.NewGuid());
            // Only an out-of-scope lock comes back and nothing is newly acquired, so the request
            // counts as refused.
            var lockManager = new FakeLockManager { Result = new AcquireLockResultDto { ExistingOutOfScopeLocks = new[] { other } } };
            var clients = new ConnectedClientManager();
            clients.SetClients(new[] { new ConnectedClientDto { Id = 7, UserName = "ann", Machine = "pc7" } });
            var behaviour = new SharedViewModelLockBehaviour(lockManager, clients, _broker);
            behaviour.Attach(screen);

            Assert.False(behaviour.Lock());
            // Since nothing was acquired, closing must release nothing.
            behaviour.UnlockFromClose();

            // The user is shown as the machine in brackets followed by the user name, both taken
            // from client 7.
            Assert.Equal("[pc7] ann", screen.LockedBy);
            Assert.Empty(lockManager.Released);
        }
    }
}
