/*
 * Publishes a server broadcast by wrapping the message text and contact details in a
 * ServerBroadcastMessage and handing it to the injected IMessageSender, which sends it to all
 * subscribers.
 */
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.WebServices.Messages.ServerBroadcast;



namespace Calretec.ExpertEstimation.Server.Features
{
    public class BroadcastMessagePublisher : IBroadcastMessagePublisher
    {
        private readonly IMessageSender _messageSender;

        public BroadcastMessagePublisher(IMessageSender messageSender)
        {
            this._messageSender = messageSender;
        }

        public void BroadcastMessageToClients(string message, string contactDetails)
        {
            _messageSender.SendMessageToAllSubscribers(new ServerBroadcastMessage(message, contactDetails));
        }
    }
}
