using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Storage.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories.Conversations
{
    /// <summary>
    /// Chat users kept in the ancillary LiteDB store.
    /// </summary>
    public class UserRepository : LiteDbRepository<User>, IUserRepository
    {
        public UserRepository(IDataContext<User> dataContext) : base(dataContext)
        {
        }
    }
}
