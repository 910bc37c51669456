/*
 * Creates and updates users directly through the user repository, with no unit of work involved.
 * Each change loads or builds a User, changes it and writes it back with Update. Detail updates
 * also raise a ConnectedUserDetailsUpdated fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Facts.ConnectedUsers;
using Calretec.ExpertEstimation.Domain.Repositories.Conversations;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class UserUpdateDomainService : IUserUpdateDomainService
    {
        private readonly IUserRepository _userRepository;

        public UserUpdateDomainService(IUserRepository userRepository)
        {
            _userRepository = userRepository;
        }

        public User AddUser(string userName, string windowsUserSddl)
        {
            // The id is a new Guid, userName is passed for two constructor arguments, and the
            // timestamp is local time from DateTime.Now.
            var user = new User(Guid.NewGuid(), userName, windowsUserSddl, userName, DateTime.Now);
            _userRepository.Add(user);
            return user;
        }

        public void AddMany(User[] users)
        {
            _userRepository.AddMany(users);
        }

        public bool UpdateUserDetails(User updatedUser)
        {
            // A null user returns false before any repository write or fact is raised.
            if (updatedUser == null)
                return false;

            _userRepository.Update(updatedUser.Id, updatedUser);

            // The fact is raised only after the repository update returns.
            DomainFacts.Raise(new ConnectedUserDetailsUpdated(updatedUser));
            return true;
        }

        public void SetOnlineStatus(Guid userId, bool online)
        {
            var user = _userRepository.Get(userId);
            // An unknown user id is ignored without error.
            if(user == null)
                return;

            user.SetOnlineStatus(online);
            _userRepository.Update(userId, user);
        }

        public bool TryAddOfflineEmailMessageId(Guid userId, Guid conversationId)
        {
            var user = _userRepository.Get(userId);
            // The user is written back only when AddOfflineEmailMessageConversationId returns
            // true, and the same result is returned to the caller.
            if (user.AddOfflineEmailMessageConversationId(conversationId))
            {
                _userRepository.Update(userId, user);
                return true;
            }
            return false;
        }

        public void ClearOfflineMessageIds(Guid userId)
        {
            var user = _userRepository.Get(userId);
            // The cleared user is always written back.
            user.ClearOfflineMessageConversationIds();
            _userRepository.Update(userId, user);
        }
    }
}
