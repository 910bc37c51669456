using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Autofac;
using Calretec.ExpertEstimation.Client.Infrastructure.Messaging;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Module = Autofac.Module;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// Makes every WCF service contract of the shared library resolvable: each resolve is a client
    /// of the connected server made by the IClientProxyFactory. Also registers the server the
    /// client is connected to and the receiver of the server's callbacks.
    /// </summary>
    public class ServiceContractsModule : Module
    {
        private static readonly MethodInfo RegisterContractMethod = typeof(ServiceContractsModule).GetMethod(nameof(RegisterContract), BindingFlags.NonPublic | BindingFlags.Static);

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ConnectedServerDetails>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<MessageSubscriber>()
                .As<IMessageSubscriber>()
                .SingleInstance();

            var contracts = typeof(IMessageSubscriptionService).Assembly.GetTypes()
                .Where(t => t.IsInterface && t.IsDefined(typeof(ServiceContractAttribute), false));

            foreach (var contract in contracts)
            {
                RegisterContractMethod.MakeGenericMethod(contract).Invoke(null, new object[] { builder });
            }
        }

        private static void RegisterContract<TService>(ContainerBuilder builder)
            where TService : class
        {
            builder.Register(c => c.Resolve<IClientProxyFactory>().CreateProxy<TService>())
                .As<TService>()
                .InstancePerDependency();
        }
    }
}
