using Autofac;
using System.ServiceModel;
using Calretec.ExpertEstimation.Core.Modules;

namespace Calretec.ExpertEstimation.Import.Modules
{
    public class ImporterChannelProxyFactoryModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterFactories(builder);
        }

        private void RegisterFactories(ContainerBuilder builder)
        {
            // Open generic registrations: each closed channel factory type is built once and
            // shared for the container's lifetime.
            builder.RegisterGeneric(typeof(ChannelFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(DuplexChannelFactory<>)).SingleInstance();
            
            // Registered after the platform factories; it is a separate open generic, so the order
            // does not change which one resolves.
            builder.RegisterGeneric(typeof(ImportChannelFactory<>)).SingleInstance();
        }
    }
}
