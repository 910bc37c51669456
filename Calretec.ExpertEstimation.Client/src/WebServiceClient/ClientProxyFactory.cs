using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Turns a WCF service contract into a client of the connected server. A plain contract gets a
    /// proxy that opens a new channel for every call, so a failed call never leaves a faulted
    /// channel behind. A duplex contract (one with a callback contract) gets the session channel
    /// itself, which the caller keeps open to receive the server's callbacks.
    /// </summary>
    public class ClientProxyFactory : IClientProxyFactory
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        private readonly ILifetimeScope _lifetimeScope;

        public ClientProxyFactory(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        public TService CreateProxy<TService>()
            where TService : class
        {
            var callbackContract = typeof(TService).GetCustomAttribute<ServiceContractAttribute>()?.CallbackContract;
            if (callbackContract != null)
            {
                return CreateDuplexChannel<TService>(callbackContract);
            }

            var interceptor = new ClientProxyInterceptor<TService>(
                _lifetimeScope.Resolve<ExpertEstimationChannelFactory<TService>>(),
                _lifetimeScope.Resolve<IClientEventBroker>());

            return Generator.CreateInterfaceProxyWithoutTarget<TService>(interceptor);
        }

        private TService CreateDuplexChannel<TService>(System.Type callbackContract)
        {
            var factoryType = typeof(ExpertEstimationDuplexChannelFactory<,>).MakeGenericType(typeof(TService), callbackContract);
            var factory = _lifetimeScope.Resolve(factoryType);

            try
            {
                return (TService)factoryType.GetMethod(nameof(ExpertEstimationDuplexChannelFactory<object, object>.CreateChannel)).Invoke(factory, null);
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }
    }
}
