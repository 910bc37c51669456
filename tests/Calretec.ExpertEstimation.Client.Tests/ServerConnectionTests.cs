using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Server.Tests;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// A copy of the server program on this project's own ports, shared by the tests of the class.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            Server = new ServerProcess(5301, 1534);
            Server.Start("--script");
            Started = Server.WaitForOutput("Press Q to exit");
        }

        internal ServerProcess Server { get; }

        public bool Started { get; }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// The test classes that start a server copy on the same ports run one after another.
    /// </summary>
    [CollectionDefinition(nameof(ServerFixture))]
    public sealed class ServerCollection
    {
    }

    /// <summary>
    /// The client's connection to a running server: service proxies that send the context headers,
    /// and the message subscription that receives what the server pushes.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ServerConnectionTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture _fixture;
        private readonly IContainer _container;
        private readonly List<IClientChannel> _subscriptionChannels = new List<IClientChannel>();

        public ServerConnectionTests(ServerFixture fixture)
        {
            _fixture = fixture;
            Assert.True(fixture.Started, fixture.Server.Output);
            _container = ClientContainer.Build(fixture.Server.BaseAddress, _subscriptionChannels);
        }

        /// <summary>
        /// The subscription channel is aborted (see ClientContainer), and the subscription forgets
        /// it: under Mono, Close waits out its timeout even on an aborted duplex channel, and the
        /// container's end disposes the subscription, which would close it.
        /// </summary>
        public void Dispose()
        {
            if (_subscriptionChannels.Count > 0)
            {
                _subscriptionChannels.ForEach(channel => channel.Abort());
                typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(_container.Resolve<IClientMessageSubscriptionManager>(), null);
            }

            _container.Dispose();
        }

        [Fact]
        public void ProjectQueryAnswersForTheProjectInTheContextHeaders()
        {
            var projectId = CreateProject("Bridge");
            _container.Resolve<ICurrentProject>().Id = projectId;

            var response = _container.Resolve<IProjectInformationQueryService>().GetProjectInformation(new GetProjectInformationRequest());

            Assert.Equal(projectId, response.ProjectInformation.ProjectId);
            Assert.Equal("Bridge", response.ProjectInformation.ProjectName);
        }

        [Fact]
        public void SubscribedClientReceivesTheMessageTheServerPushes()
        {
            var projectId = CreateProject("Tunnel");
            var currentProject = _container.Resolve<ICurrentProject>();
            currentProject.Id = projectId;
            var handler = new OpenedProjectHandler();
            _container.Resolve<IClientEventBroker>().Subscribe(handler);
            var subscription = _container.Resolve<IClientMessageSubscriptionManager>();

            subscription.Connect();
            subscription.Subscribe();

            // Opening the project is announced to every client of the project, this one included.
            Assert.True(handler.Received.Wait(TimeSpan.FromSeconds(30)), _fixture.Server.Output);
            Assert.Equal(projectId, handler.Message.ProjectId);
            Assert.Equal(currentProject.ClientId, handler.Message.Client.Id);
            GC.KeepAlive(handler);
        }

        private Guid CreateProject(string name)
        {
            var response = _container.Resolve<IProjectManagementCommandService>()
                .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = name } });
            return response.ProjectId;
        }

        public class OpenedProjectHandler : IHandle<ClientOpenedProjectMessage>
        {
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

            public ClientOpenedProjectMessage Message { get; private set; }

            public void Handle(ClientOpenedProjectMessage message)
            {
                Message = message;
                Received.Set();
            }
        }
    }
}
