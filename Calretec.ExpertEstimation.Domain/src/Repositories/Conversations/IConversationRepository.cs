/*
 * Storage contract for Conversation entities, implemented by ConversationRepository over
 * LiteDbRepository.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;

namespace Calretec.ExpertEstimation.Domain.Repositories.Conversations
{
    public interface IConversationRepository : ILiteDbRepository<Conversation>
    {
    }
}
