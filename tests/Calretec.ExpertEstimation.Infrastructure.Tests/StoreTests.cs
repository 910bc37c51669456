/*
 * Exercises the ESENT-backed session, unit of work, attachment session and compaction against
 * database files in a per-test temporary folder, and also the in-memory session. BuildContainer
 * wires one store per container as a single instance and one session per lifetime scope. It uses
 * fakes for the message sender, current context and privilege publisher. OpenStore ensures the
 * schema before initialising the store. Disposing a container disposes its store, so a test
 * reopens the same file by building a second container. The recording sender lets tests see the
 * alert that a failed commit sends.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Infrastructure.Locking;
using Calretec.ExpertEstimation.Infrastructure.Services;
using Calretec.ExpertEstimation.Interfaces;
using ICurrentContext = Calretec.ExpertEstimation.Interfaces.ICurrentContext;
using Calretec.ExpertEstimation.WebServices.Messages;
using Microsoft.Isam.Esent.Interop;
using Xunit;

namespace Calretec.ExpertEstimation.Infrastructure.Tests
{
    /// <summary>
    /// The document, attachment and compaction jobs of the ESENT stores, wired as the server's
    /// DomainModule wires them (named single-instance stores, a session per lifetime scope).
    /// </summary>
    public class StoreTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a fresh folder and so new database files; Dispose deletes the
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "InfrastructureTests-" + Guid.NewGuid());
        private readonly string _projectsDatabase;
        private readonly RecordingMessageSender _messageSender = new RecordingMessageSender();

        public StoreTests()
        {
            Directory.CreateDirectory(_folder);
            _projectsDatabase = Path.Combine(_folder, "Projects.edb");
            // Performance counters are swapped for no-ops before any store is opened.
            PerformanceCounters.SetPerformanceCounterManager(new NoPerformanceCounters());
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CommittedDocumentIsFoundAfterTheStoreIsReopened()
        {
            var attachment = new Attachment(Guid.NewGuid(), "plan.pdf", "application/pdf", new byte[] { 1, 2, 3 });

            // The first container writes through a unit of work and is then disposed, closing its
            // store.
            using (var container = BuildContainer(_projectsDatabase))
            using (var scope = container.BeginLifetimeScope())
            {
                var unitOfWork = scope.Resolve<IUnitOfWork>();
                unitOfWork.Add(attachment);
                unitOfWork.Commit();
            }

            // A second container opens the same file, so the data must come from disk.
            using (var container = BuildContainer(_projectsDatabase))
            using (var scope = container.BeginLifetimeScope())
            {
                var session = scope.Resolve<ISession>();
                var loaded = session.Load<Attachment>(attachment.Id);

                Assert.Equal("plan.pdf", loaded.Filename);
                Assert.Equal(new byte[] { 1, 2, 3 }, loaded.Data);
                Assert.Equal(new[] { attachment.Id }, session.GetIds<Attachment>());
                // The schema version is the "2" given to ProjectStoreSchemaCreator in
                // BuildContainer.
                Assert.Equal("2", session.LoadColumnValue<string>("Information", "SchemaVersion"));
            }
        }

        [Fact]
        public void SecondDocumentUnderTheSameKeyIsRefusedByAddAndReplacesByUpdate()
        {
            var id = Guid.NewGuid();

            using (var container = BuildContainer(_projectsDatabase))
            using (var scope = container.BeginLifetimeScope())
            {
                var session = scope.Resolve<ISession>();
                session.Add(new Attachment(id, "first.txt", "text/plain", new byte[] { 1 }));

                // ESENT reports the clash as KeyDuplicate, and the first document stays as it was.
                var refused = Assert.Throws<EsentErrorException>(() => session.Add(new Attachment(id, "second.txt", "text/plain", new byte[] { 2 })));
                Assert.Equal(JET_err.KeyDuplicate, refused.Error);
                Assert.Equal("first.txt", session.Load<Attachment>(id).Filename);

                // Update replaces the document stored under the same key and reports Success.
                Assert.True(session.Update(new Attachment(id, "second.txt", "text/plain", new byte[] { 2 })).Success);
                Assert.Equal("second.txt", session.Load<Attachment>(id).Filename);
            }
        }

        [Fact]
        public void FailedUnitOfWorkLeavesNothingBehind()
        {
            var existing = new Attachment(Guid.NewGuid(), "existing.txt", "text/plain", new byte[] { 1 });
            var added = new Attachment(Guid.NewGuid(), "added.txt", "text/plain", new byte[] { 2 });

            using (var container = BuildContainer(_projectsDatabase))
            {
                using (var scope = container.BeginLifetimeScope())
                {
                    // This is written directly through the session, outside any unit of work, so
                    // it is stored before the failing commit.
                    scope.Resolve<ISession>().Add(existing);
                }

                using (var scope = container.BeginLifetimeScope())
                {
                    // Inserts are saved newest first: "added" is written, then the duplicate
                    // "existing" fails and the whole transaction is rolled back.
                    var unitOfWork = scope.Resolve<IUnitOfWork>();
                    unitOfWork.Add(existing);
                    unitOfWork.Add(added);
                    // Commit does not throw here; the failure shows only as the rollback and the
                    // alert checked below.
                    unitOfWork.Commit();

                    var session = scope.Resolve<ISession>();
                    Assert.False(session.Exists<Attachment>(added.Id));
                    // Only the document written before the unit of work remains.
                    Assert.Equal(new[] { existing.Id }, session.GetIds<Attachment>());
                }
            }

            // The failed commit reported itself to clients as a ServerAlertMessage, caught by the
            // recording sender.
            Assert.Contains(_messageSender.Sent, m => m is ServerAlertMessage);
        }

        [Fact]
        public void AttachmentRoundTrip()
        {
            // Attachments live in their own database with their own schema, opened here without
            // the container.
            var database = Path.Combine(_folder, "Attachments.edb");
            // 5000 bytes whose values wrap through the byte cast (i = 256 gives 0), so a truncated
            // or reordered copy would not compare equal.
            var attachment = new Attachment(Guid.NewGuid(), "photo.png", "image/png", Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());

            using (var store = OpenStore("Attachments", database, new AttachmentStoreSchemaCreator()))
            using (var session = new EsentAttachmentSession(store, database))
            {
                session.Add(attachment);

                var loaded = session.Load(attachment.Id);
                Assert.Equal("photo.png", loaded.Filename);
                Assert.Equal("image/png", loaded.MimeType);
                Assert.Equal(attachment.Data, loaded.Data);
                // Listing metadata leaves Data null; the bytes come back only from Load.
                Assert.Null(session.LoadAllMetadata().Single().Data);
            }
        }

        [Fact]
        public void CompactKeepsTheData()
        {
            var attachment = new Attachment(Guid.NewGuid(), "kept.txt", "text/plain", new byte[] { 7, 8, 9 });
            using (var container = BuildContainer(_projectsDatabase))
            using (var scope = container.BeginLifetimeScope())
            {
                scope.Resolve<ISession>().Add(attachment);
            }

            var compacted = Path.Combine(_folder, "Compacted.edb");
            // Compact writes the data into a new file and returns true on success.
            Assert.True(EsentOperations.Compact(_projectsDatabase, compacted));

            // The compacted file is opened as a database of its own.
            using (var container = BuildContainer(compacted))
            using (var scope = container.BeginLifetimeScope())
            {
                Assert.Equal(new byte[] { 7, 8, 9 }, scope.Resolve<ISession>().Load<Attachment>(attachment.Id).Data);
            }
        }

        [Fact]
        public void InMemorySessionStoresReplacesAndHandsOutCopies()
        {
            var session = new InMemorySession();
            var attachment = new Attachment(Guid.NewGuid(), "first.txt", "text/plain", new byte[] { 1 });

            session.Add(attachment);
            var loaded = session.Load<Attachment>(attachment.Id);
            // Load returns a different instance from the one that was added.
            Assert.NotSame(attachment, loaded);
            Assert.Equal("first.txt", loaded.Filename);

            Assert.True(session.Update(new Attachment(attachment.Id, "second.txt", "text/plain", new byte[] { 2 })).Success);
            Assert.Equal("second.txt", session.Load<Attachment>(attachment.Id).Filename);
            // Update with an unknown id fails instead of adding the document.
            Assert.False(session.Update(new Attachment(Guid.NewGuid(), "unknown.txt", "text/plain", new byte[0])).Success);
        }

        [Fact]
        public void InMemorySessionLoadsManyOfAStoredType()
        {
            var session = new InMemorySession();
            var first = new Attachment(Guid.NewGuid(), "first.txt", "text/plain", new byte[] { 1 });
            session.Add(first);
            session.Add(new Attachment(Guid.NewGuid(), "second.txt", "text/plain", new byte[] { 2 }));

            // Only the requested id is loaded, although two attachments are stored.
            Assert.Equal(new[] { "first.txt" }, session.LoadMany<Attachment>(new[] { first.Id }).Select(a => a.Filename));
        }

        /// <summary>
        /// The registrations of the server's DomainModule, InfrastructureModule and FeatureModule
        /// for the 011 parts; the outside collaborators are small fakes.
        /// </summary>
        private IContainer BuildContainer(string database)
        {
            var builder = new ContainerBuilder();
            // Autofac creates the store on its first resolve, once per container; the clock,
            // version 1.0 and schema version "2" go to the schema creator.
            builder.Register(c => OpenStore("Projects", database, new ProjectStoreSchemaCreator(() => DateTime.UtcNow, new Version(1, 0), "2")))
                .Named<EsentStore>("projectStore")
                .AsSelf()
                .SingleInstance();
            // Each lifetime scope gets its own session over the container's one store.
            builder.Register(c => new EsentSession(c.ResolveNamed<EsentStore>("projectStore"), database))
                .As<ISession>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CalculationScheduler>().As<ICalculationScheduler>().SingleInstance();
            builder.RegisterType<UnitOfWork>().AsImplementedInterfaces().InstancePerLifetimeScope();
            builder.RegisterType<UndoableOperationManager>().As<IUndoableOperationManager>().SingleInstance();
            builder.RegisterType<UndoableOperation>().As<IUndoableOperation>().InstancePerDependency();
            builder.RegisterType<InterestSubscriptionManager>().As<IInterestSubscriptionManager>().SingleInstance();
            builder.RegisterType<LockManager>().As<ILockManager>().SingleInstance();
            // Registering the field's instance lets tests read what was sent.
            builder.RegisterInstance(_messageSender).As<IMessageSender>();
            builder.RegisterInstance(new NoCurrentContext()).As<ICurrentContext>();
            builder.RegisterInstance(new NoPrivilegePublisher()).As<ISecurityPrivilegePublisher>();
            return builder.Build();
        }

        /// <summary>
        /// As the server's DomainModule creates a store: ensure the schema, then initialise.
        /// </summary>
        private static EsentStore OpenStore(string name, string database, SchemaCreator schemaCreator)
        {
            // The store is given the database's folder, not the file itself.
            var store = new EsentStore(name, Path.GetDirectoryName(database));
            // Ensure runs before Initialise, so the schema exists when the store opens.
            schemaCreator.Ensure(database);
            store.Initialise();
            return store;
        }

        private class RecordingMessageSender : IMessageSender
        {
            /// <summary>
            /// Every send method, sync or async, adds here; the async ones complete at once.
            /// </summary>
            public ConcurrentBag<Message> Sent { get; } = new ConcurrentBag<Message>();

            public void SendMessageToClient(int clientId, Message message) => Sent.Add(message);
            public void SendMessageToAllSubscribers<T>(T message) where T : Message => Sent.Add(message);
            public Task SendMessageToAllSubscribersAsync<T>(T message, string errorLogPrefix) where T : Message
            {
                Sent.Add(message);
                return Task.CompletedTask;
            }
            public void SendMessagesToAllSubscribers(Message[] messages) => Array.ForEach(messages, Sent.Add);
            public Task SendMessagesToAllSubscribersAsync(Message[] messages, string errorLogPrefix)
            {
                Array.ForEach(messages, Sent.Add);
                return Task.CompletedTask;
            }
            public void PingAllSubscribers() { }
        }

        private class NoCurrentContext : ICurrentContext
        {
            /// <summary>
            /// No project is open, and the client id is 0.
            /// </summary>
            public bool HasProjectId => false;
            public string Username => "tester";
            public Guid UserId { get; set; }
            public Guid ProjectId => Guid.Empty;
            public int ClientId => 0;
            public Guid CorrelationId => Guid.Empty;
        }

        private class NoPrivilegePublisher : ISecurityPrivilegePublisher
        {
            /// <summary>
            /// Publishing privileges does nothing in these tests.
            /// </summary>
            public void PublishUserPrivilegeMessages(IUnitOfWork unitOfWork) { }
        }

        private class NoPerformanceCounters : IPerformanceCounterManager
        {
            public void UpdateCounter(ExpertEstimationPerformanceCounterType type, long newValue) { }
            public void IncrementCounter(ExpertEstimationPerformanceCounterType type) { }
            public void DecrementCounter(ExpertEstimationPerformanceCounterType type) { }
        }
    }
}
