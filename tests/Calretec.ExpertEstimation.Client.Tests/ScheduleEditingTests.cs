using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The direct cost schedule screen against a server copy: the add line action's new line
    /// reaches the screen's rows, and the item's cost estimate opens from its row.
    /// </summary>
    [Collection(nameof(ServerFixture))]
    public class ScheduleEditingTests : IClassFixture<ServerFixture>, IDisposable
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly IContainer _container;
        private readonly List<IClientChannel> _subscriptionChannels = new List<IClientChannel>();

        public ScheduleEditingTests(ServerFixture fixture)
        {
            Assert.True(fixture.Started, fixture.Server.Output);
            _container = ClientContainer.Build(fixture.Server.BaseAddress, _subscriptionChannels);
        }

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

        /// <summary>
        /// Says yes to every privilege; other members answer their type's default.
        /// </summary>
        private static T Allowing<T>() where T : class => Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(invocation =>
        {
            var type = invocation.Method.ReturnType;
            return type == typeof(bool) ? true : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }));

        private sealed class ViewRequests : IHandle<ViewClientRequest>
        {
            public ViewClientRequest Request { get; private set; }

            public void Handle(ViewClientRequest message)
            {
                Request = message;
                message.IsHandled = true;
            }
        }

        [Fact]
        public void ScheduleTakesANewLineAndOpensTheItemsCostEstimate()
        {
            var projectId = _container.Resolve<IProjectManagementCommandService>()
                .CreateNewProject(new CreateNewProjectRequest { ProjectDto = new CreateProjectDto { ProjectName = "Pier " + Guid.NewGuid().ToString("N") } }).ProjectId;
            _container.Resolve<ICurrentProject>().Id = projectId;
            var subscription = _container.Resolve<IClientMessageSubscriptionManager>();
            subscription.Connect();
            subscription.Subscribe();

            using (var scope = _container.BeginLifetimeScope(builder =>
                   {
                       builder.RegisterType<DirectCostScheduleProvider>().As<IDirectCostScheduleProvider>().SingleInstance();
                       builder.RegisterType<DirectCostScheduleItemDataModel>();
                       // The resources are not loaded: the schedule's lines have none.
                       builder.Register(_ => Generator.CreateInterfaceProxyWithoutTarget<IResourceProvider>(new Answers(_ => false)));
                       builder.RegisterType<DirectScheduleItemCostEstimateViewActivator>();
                   }))
            {
                var broker = scope.Resolve<IClientEventBroker>();
                var security = Allowing<ISecurityProvider>();
                var provider = scope.Resolve<IDirectCostScheduleProvider>();
                var screen = new DirectCostScheduleViewModel(broker, security, provider,
                    null,
                    null, null, scope.Resolve<DirectScheduleItemCostEstimateViewActivator>());
                var views = new ViewRequests();
                broker.Subscribe((IHandle)provider);
                broker.Subscribe(screen);
                broker.Subscribe(views);
                provider.Load(CancellationToken.None);

                new AddLineAction(provider, security, Allowing<IProductEditionProvider>()).OnExecute();

                Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 1, 30000));
                var row = screen.Items[0];
                Assert.Equal(1, row.Model.LineNumber);
                Assert.True(screen.CanEditField(row, "Quantity"));

                screen.OpenCostEstimate(row);

                Assert.Equal(typeof(DirectCostScheduleItemCostEstimateViewModel), views.Request.ViewModelType);
                Assert.Same(row.Model, views.Request.Parameters.Single(p => p.Name == "costScheduleItem").Value);
                GC.KeepAlive(screen);
            }
        }
    }
}
