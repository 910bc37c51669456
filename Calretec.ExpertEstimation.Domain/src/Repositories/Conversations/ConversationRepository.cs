using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories.Conversations
{
    /// <summary>
    /// Chat conversations kept in the ancillary LiteDB store.
    /// </summary>
    public class ConversationRepository : LiteDbRepository<Conversation>, IConversationRepository
    {
        public ConversationRepository(IDataContext<Conversation> dataContext) : base(dataContext)
        {
        }
    }
}
