/*
 * Finds the server's WCF implementation classes by namespace and name suffix. It then checks that
 * every non-callback service contract has a matching implementation, and that each implementation
 * resolves from the shared server container. Each resolution runs in a fresh lifetime scope with a
 * hook that records any ICurrentContext looked up in the root scope. A context shared across calls
 * is therefore reported rather than passing silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Autofac;
using Autofac.Core;
using Autofac.Core.Lifetime;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// The WCF services the server hosts (found as its ServiceHost finds them), resolved from the
    /// server's own container as its instance provider resolves them: one lifetime scope per call.
    /// </summary>
    [Collection("Server container")]
    public class ServiceHostingTests : IClassFixture<ServerContainer>
    {
        /// <summary>
        /// Any type in the implementation namespace whose name ends in Service counts as hosted.
        /// </summary>
        private static readonly Type[] HostedServices = typeof(Calretec.ExpertEstimation.Server.WebServices.ServiceHost).Assembly.GetTypes()
            .Where(t => t.Namespace != null && t.Namespace.Contains("Calretec.ExpertEstimation.Server.WebServices.Implementation") && t.Name.EndsWith("Service"))
            .ToArray();

        /// <summary>
        /// Taking the fixture makes xUnit build the ServerContainer first, which sets up the
        /// IoC.Container these tests resolve from.
        /// </summary>
        public ServiceHostingTests(ServerContainer server)
        {
        }

        [Fact]
        public void Every_service_contract_is_hosted()
        {
            var contracts = typeof(IDirectCostScheduleQueryService).Assembly.GetTypes().Where(t => t.IsInterface && t.IsDefined(typeof(ServiceContractAttribute), false)).ToArray();
            // Callback contracts are implemented by the client, so they are taken out of the set
            // that must be hosted.
            var callbackContracts = contracts.Select(c => ((ServiceContractAttribute)c.GetCustomAttributes(typeof(ServiceContractAttribute), false)[0]).CallbackContract).Where(c => c != null);

            var notHosted = contracts.Except(callbackContracts).Where(c => !HostedServices.Any(s => "I" + s.Name == c.Name && c.IsAssignableFrom(s)));

            Assert.Empty(notHosted);
        }

        /// <summary>
        /// Every hosted service can be created, and none gets a context (the call's headers) made
        /// outside its call's scope, where every later call would find it.
        /// </summary>
        [Fact]
        public void Every_hosted_service_is_created_with_its_own_calls_context()
        {
            var notCreated = new List<string>();
            var contextsOutsideTheCall = new List<string>();
            foreach (var serviceType in HostedServices)
            {
                using (var scope = IoC.Container.BeginLifetimeScope())
                {
                    scope.ResolveOperationBeginning += (_, operation) => operation.ResolveOperation.InstanceLookupBeginning += (__, lookup) =>
                    {
                        // ICurrentContext is meant to live per call; a lookup activated in the
                        // root scope means the instance was built outside the call's scope and
                        // would be seen by every later call.
                        if (lookup.InstanceLookup.ActivationScope.Tag == LifetimeScope.RootTag &&
                            lookup.InstanceLookup.ComponentRegistration.Services.Contains(new TypedService(typeof(ICurrentContext))))
                            contextsOutsideTheCall.Add(serviceType.Name);
                    };
                    try
                    {
                        scope.Resolve(serviceType);
                    }
                    catch (DependencyResolutionException e)
                    {
                        // Failures are collected with the innermost message, so one run reports
                        // every service that cannot be built.
                        notCreated.Add(serviceType.Name + ": " + e.GetBaseException().Message);
                    }
                }
            }

            Assert.True(notCreated.Count == 0, string.Join(Environment.NewLine, notCreated));
            Assert.Empty(contextsOutsideTheCall);
        }
    }
}
