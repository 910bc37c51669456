/*
 * Fact with no data. Its type alone marks a change to the chat-enabled option.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.ServerOptions
{
    public class ChatEnabledChanged : IFact
    {
        public ChatEnabledChanged()
        {
        }
    }
}
