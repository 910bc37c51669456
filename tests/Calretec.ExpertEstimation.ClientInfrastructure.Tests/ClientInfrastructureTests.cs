/*
 * Small tests of the client event broker, the boolean-to-enum converter and the cost estimate
 * autosave repository. The broker tests subscribe a handler that records the last name it got and
 * sets a reset event, then wait on that event instead of expecting delivery within the publish
 * call. The delayed handler adds IDelayMessageHandling with a settable ReadyToHandleMessages flag.
 * The autosave test points storage at a database file in a fresh temp folder and deletes the
 * folder afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Converters;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Storage.Contexts;
using Xunit;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Tests
{
    public class ProjectRenamedTestMessage : IClientMessage
    {
        public string Name { get; set; }
    }

    public class ProjectRenamedTestHandler : IHandle<ProjectRenamedTestMessage>
    {
        /// <summary>
        /// Set on each message received; tests wait on it with a timeout.
        /// </summary>
        public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

        public string ReceivedName { get; private set; }

        public void Handle(ProjectRenamedTestMessage message)
        {
            ReceivedName = message.Name;
            Received.Set();
        }
    }

    /// <summary>
    /// Same recording as the base handler, plus the flag the broker checks through
    /// IDelayMessageHandling.
    /// </summary>
    public class DelayedProjectRenamedTestHandler : ProjectRenamedTestHandler, IDelayMessageHandling
    {
        public bool ReadyToHandleMessages { get; set; }
    }

    public class ClientInfrastructureTests
    {
        [Fact]
        public void EventBrokerDeliversClientMessageToSubscriber()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var handler = new ProjectRenamedTestHandler();
            broker.Subscribe(handler);

            broker.PublishClientMessage(new ProjectRenamedTestMessage { Name = "Bridge" });

            Assert.True(handler.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("Bridge", handler.ReceivedName);
            GC.KeepAlive(handler);
        }

        [Fact]
        public void EventBrokerDeliversToASubscriberOnceItIsReady()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var handler = new DelayedProjectRenamedTestHandler();
            broker.Subscribe(handler);

            // Published while the handler is not yet ready; the test expects the name seen after
            // the wait to be "Bridge", not "Early".
            broker.PublishClientMessage(new ProjectRenamedTestMessage { Name = "Early" });
            handler.ReadyToHandleMessages = true;
            broker.PublishClientMessage(new ProjectRenamedTestMessage { Name = "Bridge" });

            Assert.True(handler.Received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("Bridge", handler.ReceivedName);
            GC.KeepAlive(handler);
        }

        [Fact]
        public void AnOptionUncheckedByItsSiblingWritesNothingBack()
        {
            var converter = new BooleanToEnumConverter();

            // true with parameter "Friday" parses to DayOfWeek.Friday.
            Assert.Equal(DayOfWeek.Friday, converter.ConvertBack(true, typeof(DayOfWeek), "Friday", null));
            // false, as when a sibling option becomes checked instead, returns something that is
            // not a DayOfWeek, so the bound enum value is not overwritten.
            Assert.IsNotType<DayOfWeek>(converter.ConvertBack(false, typeof(DayOfWeek), "Monday", null));
        }

        [Fact]
        public void AutosaveRepositoryStoresAndMergesKeepingNewest()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ClientInfrastructureTests-" + Guid.NewGuid());
            // Sets the global connection string to a file in the unique folder; this must happen
            // before the DataContext below is created.
            global::Storage.Constants.CreateConnectionString(Path.Combine(folder, "autosave.db"), global::Storage.LiteDbConnectionMode.Direct);
            try
            {
                var repository = new CostEstimateAutosaveRepository(new DataContext<CostEstimateAutosaveStorageModel>());
                var projectId = Guid.NewGuid();
                var storageId = Guid.NewGuid();
                // Every autosave shares storageId and projectId, so the three calls below update
                // one stored record, each adding one entry dated on the given day.
                CostEstimateAutosaveStorageModel Autosave(int day) => new CostEstimateAutosaveStorageModel
                {
                    Id = storageId,
                    ProjectId = projectId,
                    LastChanged = new DateTime(2026, 1, day),
                    CostEstimateAutosaves = new[] { new CostEstimateAutosaveModel { ProjectId = projectId, CostEstimateId = Guid.NewGuid(), CreatedDate = new DateTime(2026, 1, day) } }
                };
                // Keeps at most two entries.
                var options = new CostEstimateAutosaveOptions { AutosaveRetentionCount = 2 };

                repository.AddOrUpdate(Autosave(1), options);
                repository.AddOrUpdate(Autosave(2), options);
                repository.AddOrUpdate(Autosave(3), options);

                var stored = repository.GetAllFromProject(projectId).Single();
                Assert.Equal(new DateTime(2026, 1, 3), stored.LastChanged);
                // After days 1, 2 and 3 with a limit of 2, day 1 is dropped and the rest are
                // newest first: 3, then 2.
                Assert.Equal(new[] { 3, 2 }, stored.CostEstimateAutosaves.Select(a => a.CreatedDate.Day).ToArray());
            }
            finally
            {
                // Deletes the folder and the database file in it even when an assertion fails.
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
