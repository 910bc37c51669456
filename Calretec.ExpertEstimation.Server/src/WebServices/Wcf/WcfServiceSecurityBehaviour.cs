/*
 * When the service host applies its behaviors, this adds a message inspector to every endpoint of
 * every channel dispatcher, so each request is checked after it arrives and before an operation
 * runs. The inspector reads the ClientId and ClientToken headers and looks the client up in the
 * connected-client manager resolved from the application container. If a known client's token
 * differs from the one sent, it throws a FaultException. The other IServiceBehavior members and
 * BeforeSendReply do nothing, and no correlation state is returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Autofac;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Wcf
{
    /// <summary>
    /// Checks every incoming call that names a connected client ("ClientId" header, namespace
    /// "Calretec") against the token the server gave that client on registration ("ClientToken"). A
    /// call claiming another client's id is refused before the operation runs. Calls without a
    /// client id (registration, heartbeat, version) pass.
    /// </summary>
    public sealed class WcfServiceSecurityBehaviour : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (var channelDispatcher in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
            {
                foreach (var endpointDispatcher in channelDispatcher.Endpoints)
                {
                    // Each endpoint gets its own new inspector. The inspector holds no fields, so
                    // nothing is shared between endpoints.
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new ClientTokenInspector());
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        private sealed class ClientTokenInspector : IDispatchMessageInspector
        {
            /// <summary>
            /// Both headers must use this namespace; a ClientId header sent under any other
            /// namespace is not found and the call passes.
            /// </summary>
            private const string HeaderNamespace = "Calretec";

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                var headers = request.Headers;
                var clientIdIndex = headers.FindHeader("ClientId", HeaderNamespace);
                if (clientIdIndex < 0)
                {
                    // With no ClientId header, the call goes through without any token check.
                    return null;
                }

                // The header is read as a nullable int, and a value that reads as null also lets
                // the call through.
                var clientId = headers.GetHeader<int?>(clientIdIndex);
                if (clientId == null)
                {
                    return null;
                }

                var tokenIndex = headers.FindHeader("ClientToken", HeaderNamespace);
                // A missing ClientToken header leaves token null. A null token then matches only a
                // registered client whose own Token is also null.
                var token = tokenIndex < 0 ? null : headers.GetHeader<string>(tokenIndex);

                // The manager is resolved from the static container on every request rather than
                // held in a field.
                var connectedClientManager = IoC.Container.Resolve<IConnectedClientManager>();
                // Only a client the manager knows, with a token different from the one sent, is
                // refused; an id the manager does not know passes this check. The != on strings is
                // an ordinal comparison, so case matters.
                if (connectedClientManager.TryGetClient(clientId.Value, out var connectedClient) && connectedClient.Token != token)
                {
                    Log.Warning("[WCF] Refused {Action}: the token sent does not match client {ClientId}.", headers.Action, clientId.Value);
                    // Throwing from the inspector stops the request before dispatch, so the
                    // operation never runs, and the caller receives this fault message.
                    throw new FaultException("The client token does not match the client id.");
                }

                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
            }
        }
    }
}
