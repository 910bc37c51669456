using System.Reflection;
using System.ServiceModel;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Messaging
{
    /// <summary>
    /// The client end of the message subscription channel: the server's messages and pings are
    /// published to the client event broker. Callbacks run on WCF's threads, not the UI thread, so
    /// a callback that arrives while the UI thread waits on a service call cannot deadlock it.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class MessageSubscriber : IMessageSubscriber
    {
        private static readonly MethodInfo PublishServerMessageMethod = typeof(IClientEventBroker).GetMethod(nameof(IClientEventBroker.PublishServerMessage));

        private readonly IClientEventBroker _clientEventBroker;

        public MessageSubscriber(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Published one by one in the order the server sent them.
        /// </summary>
        public void ReceiveMessage(ReceiveMessageRequest request)
        {
            if (request?.Messages == null)
            {
                return;
            }

            foreach (var message in request.Messages)
            {
                if (message != null)
                {
                    // The broker finds handlers by the type argument, so each message is
                    // published as its own type (IHandle<ProjectLockedMessage>, ...).
                    PublishServerMessageMethod.MakeGenericMethod(message.GetType()).Invoke(_clientEventBroker, new object[] { message });
                }
            }
        }

        public void ReceivePingMessage(PingMessageRequest request)
        {
            if (request?.Message != null)
            {
                _clientEventBroker.PublishServerMessage(request.Message);
            }
        }
    }
}
