using System;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Forwards each call on the proxy to a new channel, closed after the reply and aborted on
    /// failure. An error the server reports arrives as ExpertEstimationException (the server's
    /// fault inside); a server that cannot be reached raises ServiceCallFailedClientMessage and
    /// ServerUnavailableException.
    /// </summary>
    public class ClientProxyInterceptor<T> : IInterceptor
    {
        private readonly ExpertEstimationChannelFactory<T> _channelFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public ClientProxyInterceptor(ExpertEstimationChannelFactory<T> channelFactory, IClientEventBroker clientEventBroker)
        {
            _channelFactory = channelFactory;
            _clientEventBroker = clientEventBroker;
        }

        public void Intercept(IInvocation invocation)
        {
            var channel = (IClientChannel)_channelFactory.CreateChannel();
            object returnValue;

            try
            {
                returnValue = invocation.Method.Invoke(channel, invocation.Arguments);
            }
            catch (TargetInvocationException exception)
            {
                channel.Abort();
                var error = exception.InnerException;

                if (error is FaultException)
                {
                    throw new ExpertEstimationException("An error occurred on the server", error);
                }

                // Mono reports a refused connection as the bare SocketException.
                if (error is CommunicationException || error is TimeoutException || error is SocketException)
                {
                    _clientEventBroker.PublishClientMessage(new ServiceCallFailedClientMessage());
                    throw new ServerUnavailableException("The server could not be reached.", error);
                }

                ExceptionDispatchInfo.Capture(error).Throw();
                throw;
            }

            invocation.ReturnValue = returnValue;

            try
            {
                channel.Close();
            }
            catch (CommunicationException)
            {
                // The reply has arrived; a channel that fails to close is only dropped.
                channel.Abort();
            }
            catch (TimeoutException)
            {
                channel.Abort();
            }
        }
    }
}
