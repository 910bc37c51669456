// Stand-in for Autofac.Integration.Wcf's service behavior: puts an instance provider that
// resolves from Autofac on every endpoint of one contract.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Autofac.Integration.Wcf
{
    public class AutofacDependencyInjectionServiceBehavior : IServiceBehavior
    {
        private readonly ILifetimeScope _rootLifetimeScope;
        private readonly Type _serviceType;
        private readonly Type _contractType;

        /// <summary>
        /// Takes the service and contract types directly, while Autofac's behavior takes a
        /// ServiceImplementationData and resolves through its implementation resolver.
        /// </summary>
        public AutofacDependencyInjectionServiceBehavior(ILifetimeScope rootLifetimeScope, Type serviceType, Type contractType)
        {
            _rootLifetimeScope = rootLifetimeScope ?? throw new ArgumentNullException(nameof(rootLifetimeScope));
            _serviceType = serviceType ?? throw new ArgumentNullException(nameof(serviceType));
            _contractType = contractType ?? throw new ArgumentNullException(nameof(contractType));
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            if (!_rootLifetimeScope.IsRegistered(_serviceType))
            {
                throw new InvalidOperationException(
                    $"The service type '{_serviceType.FullName}' is not registered in the container.");
            }
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            var contract = ContractDescription.GetContract(_contractType);
            var instanceProvider = new AutofacInstanceProvider(_rootLifetimeScope, _serviceType);

            foreach (var channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                if (!(channelDispatcherBase is ChannelDispatcher channelDispatcher))
                {
                    continue;
                }

                foreach (var endpointDispatcher in channelDispatcher.Endpoints)
                {
                    // Only endpoints of the one given contract, matched by name and namespace, get
                    // the provider; Autofac's behavior takes every endpoint whose contract the
                    // hosted service type implements.
                    if (endpointDispatcher.ContractName == contract.Name &&
                        endpointDispatcher.ContractNamespace == contract.Namespace)
                    {
                        endpointDispatcher.DispatchRuntime.InstanceProvider = instanceProvider;
                    }
                }
            }
        }
    }
}
