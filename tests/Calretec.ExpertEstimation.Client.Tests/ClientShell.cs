using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using Autofac;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client as AppBootstrapper starts it, against a server copy: its own container, its shell
    /// shown in its window, and on request a project open for its screens. The workspace keeps
    /// each screen's scope under its view's type; Mono can't load the views (WPF), so while the
    /// client runs here a screen stands for its view.
    /// </summary>
    internal sealed class ClientShell : IDisposable
    {
        private readonly Func<Type, DependencyObject, object, Type> _locateView = ViewLocator.LocateTypeForModelType;
        private IClientMessageSubscriptionManager _subscription;

        public ClientShell(ServerFixture fixture)
        {
            Assert.True(fixture.Started, fixture.Server.Output);
            ViewLocator.LocateTypeForModelType = (model, _, _) => model;
            ClientCompositionTests.NameKeysWithoutMonosKeyConverter();
            // WPF registers the icons' pack: scheme at start; Mono's WindowsBase when PackUriHelper is first used.
            Assert.Equal("pack", PackUriHelper.UriSchemePack);
            typeof(App).GetProperty(nameof(App.ServerDetails)).SetValue(null, new ServerDetails(null, fixture.Server.BaseAddress));
            IoC.LetThereBeIoC(typeof(AppBootstrapper).Assembly);
            // The surrogates of the types protobuf cannot write itself (DateTimeOffset, ...).
            ClientProtobufInit.Init();
            // A client starts with no alert broker: Alert keeps the first one it resolves.
            typeof(Alert).GetField("_clientEventBroker", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Shell = IoC.Container.Resolve<ShellViewModel>();
            ((IViewAware)Shell).AttachView(Window);
            ((IActivate)Shell).Activate();
        }

        public UIElement Window { get; } = new UIElement();

        public ShellViewModel Shell { get; }

        public IClientEventBroker Broker => IoC.Container.Resolve<IClientEventBroker>();

        /// <summary>
        /// A new project, seeded through the client's own services, open for the screens as the
        /// client's start leaves it: the client registered with the server (Connect, as
        /// AppBootstrapper.OnStartup does), the project current and its data providers loaded
        /// (LoadProvidersStrategy). Under Mono the client can't give the Windows user's SID
        /// (WindowsIdentity.User) for which the server issues the user's token: its first
        /// registration stops there, having learnt the server's token id, and the user is given
        /// an id, as the other client tests give one.
        /// </summary>
        public void OpenNewProject(Action seed)
        {
            _subscription = IoC.Container.Resolve<IClientMessageSubscriptionManager>();
            Assert.Throws<NotImplementedException>(() => _subscription.Connect());
            AbortSubscriptionChannel();
            IoC.Container.Resolve<ICurrentUser>().SetUserId(Guid.NewGuid());
            _subscription.Connect();
            var projectId = IoC.Container.Resolve<IProjectManagementCommandService>().CreateNewProject(new CreateNewProjectRequest
            {
                ProjectDto = new CreateProjectDto { ProjectName = "Project " + Guid.NewGuid().ToString("N") }
            }).ProjectId;
            IoC.Container.Resolve<ICurrentProject>().Id = projectId;
            seed();
            foreach (var provider in IoC.Container.Resolve<IEnumerable<IModelDataProvider>>().Distinct())
            {
                provider.Clear();
                provider.Load(CancellationToken.None);
            }
        }

        /// <summary>
        /// Mono's WCF can't close a duplex session channel (Close waits out its timeout): the
        /// subscription channel is aborted and forgotten, and the subscription stops.
        /// </summary>
        public void Dispose()
        {
            if (_subscription != null)
            {
                AbortSubscriptionChannel();
                ((IDisposable)_subscription).Dispose();
            }

            ViewLocator.LocateTypeForModelType = _locateView;
        }

        internal void AbortSubscriptionChannel()
        {
            var channel = typeof(ClientMessageSubscriptionManager).GetField("_messageSubscriptionService", BindingFlags.NonPublic | BindingFlags.Instance);
            ((IClientChannel)channel.GetValue(_subscription))?.Abort();
            channel.SetValue(_subscription, null);
        }
    }
}
