/*
 * Checks that the client's lock manager, once subscribed to the broker, drops a released lock from
 * its list when the server announces the release, and that a subscriber whose scope owned that
 * lock gets a locks-changed message. The test seeds the list directly with SetLocks, subscribes
 * both the manager and a scope, then publishes the server message.
 */
using System;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.WebServices.Messages;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client's lock list follows the server's lock messages as the message subscriber
    /// publishes them.
    /// </summary>
    public class LockManagerTests
    {
        /// <summary>
        /// A subscriber that owns a lock scope and sets Changed when a locks-changed message
        /// reaches it, so the test can wait for the message.
        /// </summary>
        private sealed class Scope : IHaveLockScope, IHandle<LocksChangedClientMessage>
        {
            public Scope(Guid lockScope) => LockScope = lockScope;
            public Guid LockScope { get; private set; }
            public void SetLockScope(Guid lockScope) => LockScope = lockScope;
            public ManualResetEventSlim Changed { get; } = new ManualResetEventSlim();
            public void Handle(LocksChangedClientMessage message) => Changed.Set();
        }

        [Fact]
        public void ReleasedLockLeavesTheListAndItsScopeIsTold()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[] { new ScopedMessageInterceptor() });
            // The first constructor argument is null; this test only uses the list and the broker.
            var lockManager = new LockManager(null, broker);
            var projectId = Guid.NewGuid();
            var mine = new Scope(Guid.NewGuid());
            var kept = new LockDto(Guid.NewGuid(), projectId, 2, Guid.NewGuid());
            // Only this lock is in mine's scope; kept belongs to an unrelated scope.
            var released = new LockDto(Guid.NewGuid(), projectId, 1, mine.LockScope);
            lockManager.SetLocks(new[] { kept, released });
            broker.Subscribe(lockManager);
            broker.Subscribe(mine);

            // The message names the released lock by id and carries kept as the lock that remains.
            broker.PublishServerMessage(new LocksReleasedMessage(projectId, new[] { released.Id }, new[] { kept }));

            // The timeout stops the test from hanging when the message never arrives.
            Assert.True(mine.Changed.Wait(TimeSpan.FromSeconds(5)));
            Assert.Same(kept, lockManager.AllLocks.Single());
        }
    }
}
