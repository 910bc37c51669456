using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The client's server connection as its modules register it (ServiceContractsModule, the
    /// registrations of ChannelProxyFactoryModule, the session's classes), connected to the given
    /// server. ChannelProxyFactoryModule finds the inspectors and behaviours by scanning the client
    /// assembly, whose WPF types Mono cannot load, so they are registered here by name. The server
    /// comes from the shell's launch (App.ServerDetails, a WPF class), so the tests give it
    /// directly. Bookkeeping the subscription does after subscribing (project details, recent
    /// projects) is left to do-nothing proxies. Mono's WCF cannot close a duplex session channel
    /// (Close waits out its one-minute timeout), so the subscription channels are handed to the
    /// test, which aborts them, instead of being closed by the container.
    /// </summary>
    internal static class ClientContainer
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// The types of the assembly that Mono can load (its WPF types fail; a type that failed
        /// here stays failed for the run, see TypeScanningTestsLast).
        /// </summary>
        public static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// register adds the client modules a test needs on top of the connection.
        /// </summary>
        public static IContainer Build(string serverBaseAddress, ICollection<IClientChannel> subscriptionChannels, Action<ContainerBuilder> register = null)
        {
            // As the client's start does (AppBootstrapper): the surrogates of the types protobuf
            // cannot write itself (DateTimeOffset, ...).
            ClientProtobufInit.Init();

            var builder = new ContainerBuilder();
            builder.RegisterType<ContextHeadersInspector>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ContextHeadersBehaviour>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterGeneric(typeof(ExpertEstimationChannelFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(ExpertEstimationDuplexChannelFactory<,>)).SingleInstance();
            builder.RegisterType<ClientProxyFactory>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterModule<ServiceContractsModule>();
            builder.Register(c => c.Resolve<IClientProxyFactory>().CreateProxy<IMessageSubscriptionService>())
                .OnActivated(e => subscriptionChannels.Add((IClientChannel)e.Instance))
                .ExternallyOwned();
            builder.RegisterInstance(new Server(serverBaseAddress)).As<IConnectedServerDetails>();

            builder.RegisterType<CurrentProject>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterInstance(new User()).As<ICurrentUser>();
            builder.RegisterInstance(new IMessageInterceptor[0]).As<IEnumerable<IMessageInterceptor>>();
            builder.RegisterType<ClientEventBroker>().As<IClientEventBroker>().SingleInstance();
            // Subscribed to the broker once made, as the client's module subscribes every handler:
            // the server's pings keep it online.
            builder.RegisterType<ClientMessageSubscriptionManager>().AsImplementedInterfaces().SingleInstance()
                .OnActivated(e => e.Context.Resolve<IClientEventBroker>().Subscribe(e.Instance));
            builder.RegisterType<LockManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ConnectedClientManager>().AsImplementedInterfaces().SingleInstance();
            builder.Register(_ => Nothing<ICurrentProjectInformationProvider>()).SingleInstance();
            builder.Register(_ => Nothing<IRecentProjectProvider>()).SingleInstance();
            register?.Invoke(builder);

            return builder.Build();
        }

        private static T Nothing<T>() where T : class => Generator.CreateInterfaceProxyWithoutTarget<T>(new DoNothing());

        private sealed class DoNothing : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
            }
        }

        private sealed class Server : IConnectedServerDetails
        {
            public Server(string baseAddress)
            {
                HostWithTransport = baseAddress;
                HostName = new Uri(baseAddress).Host;
            }

            public string HostWithTransport { get; }

            public string HostName { get; }

            public Guid ServerTokenId { get; set; }
        }

        private sealed class User : ICurrentUser
        {
            public Guid UserId { get; private set; } = Guid.NewGuid();

            public void SetUserId(Guid userId) => UserId = userId;
        }
    }
}
