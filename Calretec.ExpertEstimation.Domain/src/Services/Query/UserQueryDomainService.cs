/*
 * Passes each user lookup straight to IUserRepository, with no filtering, mapping or caching.
 */
using System;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Repositories.Conversations;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class UserQueryDomainService : IUserQueryDomainService
    {
        private readonly IUserRepository _userRepository;

        public UserQueryDomainService(IUserRepository userRepository)
        {
            _userRepository = userRepository;
        }

        public User GetUser(Guid userId)
        {
            return _userRepository.Get(userId);
        }

        /// <summary>
        /// The id array goes through unchanged, so the repository decides how unknown or repeated
        /// ids are handled.
        /// </summary>
        public User[] GetUsers(Guid[] ids)
        {
            return _userRepository.GetMany(ids);
        }

        public User[] GetAllUsers()
        {
            return _userRepository.GetAll();
        }
    }
}
