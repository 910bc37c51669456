using System.ServiceModel;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Backup.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Backup.Modules
{
    public class ServiceModule : Module
    {
        private readonly string _serverUri;
        private readonly ProxyGenerator _generator = new ProxyGenerator();

        public ServiceModule(string serverUri)
        {
            _serverUri = serverUri;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(ChannelFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(BackupChannelFactory<>)).SingleInstance();

            RegisterService<IProjectQueryService>(builder, _serverUri);
            RegisterService<IProjectManagementQueryService>(builder, _serverUri);
            RegisterService<IProjectManagementCommandService>(builder, _serverUri);
        }

        private void RegisterService<TService>(ContainerBuilder builder, string uri) where TService : class
        {
            builder.Register(c =>
            {
                var channelFactory = c.Resolve<BackupChannelFactory<TService>>();
                channelFactory.SetBaseUri(uri);
                var interceptor = new BackupProxyInterceptor<TService>(channelFactory);

                return _generator.CreateInterfaceProxyWithoutTarget<TService>(interceptor);
            })
            .InstancePerDependency();
        }
    }
}
