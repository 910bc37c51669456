using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Wcf
{
    /// <summary>
    /// Logs every exception a service operation lets escape, with the service and the called action,
    /// so failures reach the server log. The fault sent back is left to WCF (exception details are
    /// included, see ServiceHost).
    /// </summary>
    public sealed class WcfServiceErrorBehavior : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (var channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                if (channelDispatcherBase is ChannelDispatcher channelDispatcher)
                {
                    channelDispatcher.ErrorHandlers.Add(new LoggingErrorHandler(serviceDescription.Name));
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        private sealed class LoggingErrorHandler : IErrorHandler
        {
            private readonly string _serviceName;

            public LoggingErrorHandler(string serviceName)
            {
                _serviceName = serviceName;
            }

            public bool HandleError(Exception error)
            {
                // A client that went away mid-call is routine, not a server error.
                if (error is CommunicationException)
                {
                    Log.Debug(error, "[WCF] {ServiceName} - communication ended: {Message}", _serviceName, error.Message);
                    return false;
                }

                Log.Error(error, "[WCF] {ServiceName} - unhandled exception in {Action}", _serviceName, OperationContext.Current?.IncomingMessageHeaders?.Action);
                return false;
            }

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
            }
        }
    }
}
