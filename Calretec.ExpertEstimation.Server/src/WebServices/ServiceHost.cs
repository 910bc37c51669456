using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using Autofac.Integration.Wcf;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices
{
    /// <summary>
    /// Opens one WCF host per service implementation found in this assembly.
    /// </summary>
    public class ServiceHost : Domain.Interfaces.IStartWhenAppStarts
    {
        public StartOrder Order => StartOrder.Last;

        public void Start()
        {
            Log.Information("Starting services...");

            // find each web service implementation
            var serviceTypes = typeof(ServiceHost).Assembly.GetTypes()
                .Where(t => t.Namespace != null &&
                    t.Namespace.Contains("Calretec.ExpertEstimation.Server.WebServices.Implementation") &&
                    t.Name.EndsWith("Service"))
                .OrderBy(t => t.Name);

            foreach (var serviceType in serviceTypes)
            {
                // determines the wcf tcp server address for the service
                var addr = GetAddress(serviceType);
                // The contract must be named "I" plus the class name, for example HeartbeatService
                // and IHeartbeatService.
                var serviceInterface = serviceType.GetInterface("I" + serviceType.Name);

                var host = new System.ServiceModel.ServiceHost(serviceType, addr);
                // Each call gets its own instance (and lifetime scope), built from that call's context
                // headers: under Mono the default per-session instance outlives its connection and
                // would answer later calls with the project and client of the call that built it.
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
                host.AddDependencyInjectionBehavior(serviceInterface, IoC.Container);
                CustomiseBehaviours(host);

                // Determines if the service endpoint is to have streamed responses
                var isStreamedResponse = (serviceInterface.GetCustomAttribute<StreamedResponseDataAttribute>() != null);

                // Add the service endpoint
                var serviceEndpoint = host.AddServiceEndpoint(serviceInterface, Calretec.ExpertEstimation.WebServices.BindingFactory.Create(isStreamedResponse ? TransferMode.Streamed : TransferMode.Buffered), addr);
                // Mono: protobuf formatters for [ProtoBehavior] operations, and every host shares the one port.
                Calretec.ExpertEstimation.WebServices.ProtoOperationFormatting.Apply(serviceEndpoint);
                Calretec.ExpertEstimation.WebServices.NetTcpPortSharing.Share(serviceEndpoint);

                EnableMetadata(host);

                // If one host fails to open, the exception stops the services later in the sort
                // order from starting.
                host.Open();

                foreach (var endpoint in host.Description.Endpoints)
                {
                    Log.Information("Listening on {ServiceEndpointAddress}", endpoint.Address.Uri.OriginalString);
                }
            }
        }

        private Uri GetAddress(Type serviceType)
        {
            var name = serviceType.Name.Substring(0, 
                serviceType.Name.Length - 7); // remove 'Service ending

            return new Uri(_baseAddress + name);
        }

        private static void EnableMetadata(System.ServiceModel.ServiceHost host)
        {
            var behaviour = new ServiceMetadataBehavior();
            // Mono's WCF has no MetadataExporter.PolicyVersion: it is set only on .NET.
            if (Type.GetType("Mono.Runtime") == null)
            {
                SetPolicyVersion(behaviour);
            }
            host.Description.Behaviors.Add(behaviour);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetPolicyVersion(ServiceMetadataBehavior behaviour)
        {
            behaviour.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
        }

        private static void CustomiseBehaviours(System.ServiceModel.ServiceHost host)
        {
            // First() throws if the host description has no ServiceDebugBehavior.
            var behaviour = host.Description.Behaviors.OfType<ServiceDebugBehavior>().First();

            // this is turned on for support - do not remove!
            behaviour.HttpHelpPageEnabled = true; // adds metadata capabilities
            behaviour.IncludeExceptionDetailInFaults = true;

            host.Description.Behaviors.Add(new Wcf.WcfServiceSecurityBehaviour());
            host.Description.Behaviors.Add(new Wcf.WcfServiceErrorBehavior());
        }

        /// <summary>
        /// Used when no BaseAddress setting exists. It must end with '/' because the service name
        /// is appended directly.
        /// </summary>
        private readonly string _baseAddress = ApplicationConfigurationHelper.GetValueOrDefault("BaseAddress", "net.tcp://localhost:5001/");
    }
}
