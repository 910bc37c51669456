namespace Calretec.ExpertEstimation.Server.Features.Bots.ConversationBot
{
    /// <summary>
    /// An Interface to Define the methods of a funtioning conversationBot 
    /// </summary>
    public interface IConversationBot
    {
        string SendAMessage(string message);
    }

    /// <summary>
    /// implement conversation bot interface to enable a response to being pinged
    /// </summary>
    public class ConversationBot : IConversationBot

    {


        public ConversationBot()
        {

        }
        public string SendAMessage(string message)
        {
            return "You said: " + message;
        }
    }
}
