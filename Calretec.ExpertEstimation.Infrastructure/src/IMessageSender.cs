/*
 * Declares how messages reach clients: to one client by integer id, or to all subscribers singly
 * or in batches; the async forms take a prefix for error log entries.
 */
using System.Threading.Tasks;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public interface IMessageSender
    {
        void SendMessageToClient(int clientId, Message message);
        void SendMessageToAllSubscribers<T>(T message) where T : Message;
        Task SendMessageToAllSubscribersAsync<T>(T message, string errorLogPrefix) where T : Message;
        void SendMessagesToAllSubscribers(Message[] messages);
        Task SendMessagesToAllSubscribersAsync(Message[] messages, string errorLogPrefix);
        void PingAllSubscribers();
    }
}
