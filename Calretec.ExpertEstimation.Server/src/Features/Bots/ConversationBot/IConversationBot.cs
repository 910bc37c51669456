/*
 * Contract for a bot that takes one message string and returns a string.
 */
namespace Calretec.ExpertEstimation.Server.Features.Bots.ConversationBot
{
    public interface IConversationBot
    {
        string SendAMessage(string message);
    }
}
