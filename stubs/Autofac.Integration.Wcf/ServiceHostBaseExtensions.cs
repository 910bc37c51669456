// Stand-in for Autofac.Integration.Wcf's ServiceHostBase.AddDependencyInjectionBehavior extension.
using System;
using System.ServiceModel;

namespace Autofac.Integration.Wcf
{
    public static class ServiceHostBaseExtensions
    {
        /// <summary>
        /// Makes the host build each instance of its service type in a new lifetime scope of the
        /// container, for the endpoints of the given contract; the scope ends with the instance.
        /// </summary>
        public static void AddDependencyInjectionBehavior(this ServiceHostBase serviceHost, Type contractType, ILifetimeScope container)
        {
            if (serviceHost == null)
            {
                throw new ArgumentNullException(nameof(serviceHost));
            }
            if (contractType == null)
            {
                throw new ArgumentNullException(nameof(contractType));
            }
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            var serviceType = serviceHost.Description.ServiceType;
            if (serviceType == null)
            {
                throw new ArgumentException("The service host has no service type.", nameof(serviceHost));
            }

            serviceHost.Description.Behaviors.Add(new AutofacDependencyInjectionServiceBehavior(container, serviceType, contractType));
        }
    }
}
