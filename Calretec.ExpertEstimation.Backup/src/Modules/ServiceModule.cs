/*
 * Registers an Autofac client for each of three server contracts. Each one resolves to a Castle
 * proxy with no target, whose BackupProxyInterceptor carries every call through a
 * BackupChannelFactory for that contract. These factories are singletons per contract type and
 * take the Binding that BindingFactory builds. Each resolve of a contract builds a new proxy and
 * interceptor around the shared factory.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Backup.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Backup.Modules
{
    public class ServiceModule : Module
    {
        private readonly string _serverUri;
        /// <summary>
        /// A single generator serves all registrations, so Castle reuses the proxy type it built
        /// for a contract.
        /// </summary>
        private readonly ProxyGenerator _generator = new ProxyGenerator();

        public ServiceModule(string serverUri)
        {
            _serverUri = serverUri;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(ChannelFactory<>)).SingleInstance();
            // With a Binding to take, the channel factories are built through their Binding
            // constructor, which sets up the endpoint on every runtime (Mono's parameterless
            // constructor leaves ChannelFactory.Endpoint null).
            builder.Register(c => BindingFactory.Create()).As<Binding>();
            builder.RegisterGeneric(typeof(BackupChannelFactory<>)).SingleInstance();

            RegisterService<IProjectQueryService>(builder, _serverUri);
            RegisterService<IProjectManagementQueryService>(builder, _serverUri);
            RegisterService<IProjectManagementCommandService>(builder, _serverUri);
        }

        private void RegisterService<TService>(ContainerBuilder builder, string uri) where TService : class
        {
            builder.Register(c =>
            {
                // The factory is a singleton, so every proxy of TService shares it, and SetBaseUri
                // is called again with the same uri on each resolve.
                var channelFactory = c.Resolve<BackupChannelFactory<TService>>();
                channelFactory.SetBaseUri(uri);
                var interceptor = new BackupProxyInterceptor<TService>(channelFactory);

                return _generator.CreateInterfaceProxyWithoutTarget<TService>(interceptor);
            })
            .InstancePerDependency();
        }
    }
}
