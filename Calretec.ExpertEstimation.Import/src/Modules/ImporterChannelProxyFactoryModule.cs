using Autofac;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Calretec.ExpertEstimation.WebServices;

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
            // With a Binding to take, the channel factories are built through their Binding
            // constructor, which sets up the endpoint on every runtime (Mono's parameterless
            // constructor leaves ChannelFactory.Endpoint null).
            builder.Register(c => BindingFactory.Create(TransferMode.Buffered)).As<Binding>();
            builder.RegisterGeneric(typeof(DuplexChannelFactory<>)).SingleInstance();
            
            // Registered after the platform factories; it is a separate open generic, so the order
            // does not change which one resolves.
            builder.RegisterGeneric(typeof(ImportChannelFactory<>)).SingleInstance();
        }
    }
}
