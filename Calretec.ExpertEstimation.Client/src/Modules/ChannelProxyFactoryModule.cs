/*
 * Registers the WCF client plumbing with Autofac: every type in the channel-factory assembly whose
 * name ends in Inspector or Behaviour, the channel factories, the client proxy factory and a
 * project detective. All of these are singletons except the project detective, which is created
 * anew on each resolve.
 */
using System.ServiceModel;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Module = Autofac.Module;

namespace Calretec.ExpertEstimation.Client.Modules
{
    public class ChannelProxyFactoryModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Register inspectors and behaviours in the same assembly of
            // the ExpertEstimationChannelFactory
            builder.RegisterAssemblyTypes(typeof(ExpertEstimationChannelFactory<>).Assembly)
                .Where(t => t.Name.EndsWith("Inspector") || t.Name.EndsWith("Behaviour"))
                .AsImplementedInterfaces()
                .SingleInstance();

            RegisterFactories(builder);

            builder.RegisterType<ClientProxyFactory>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ProjectDetective>()
                .AsImplementedInterfaces()
                .InstancePerDependency();
        }
        private void RegisterFactories(ContainerBuilder builder)
        {
            // These are open generic registrations, which Autofac closes on demand. SingleInstance
            // gives one shared factory per closed type, so for two service contracts A and B,
            // ChannelFactory<A> and ChannelFactory<B> are two separate singletons.
            builder.RegisterGeneric(typeof(ChannelFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(DuplexChannelFactory<>)).SingleInstance();

            builder.RegisterGeneric(typeof(ExpertEstimationChannelFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(ExpertEstimationDuplexChannelFactory<,>)).SingleInstance();
        }
    }
}
