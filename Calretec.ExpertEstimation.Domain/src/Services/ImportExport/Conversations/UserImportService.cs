/*
 * Imports a batch of exported users. It wraps each one in a UserImportModel, maps it to a User
 * entity, and hands the whole batch to the user update service in a single call.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers;
using System.Linq;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations
{
    public class UserImportService : ChatImportExportServiceBase, IImportUsers
    {
        private readonly IUserUpdateDomainService _userUpdateDomainService;
        private readonly IMapUsers _userMapper;

        public UserImportService(
            IUserUpdateDomainService userUpdateDomainService,
            IMapUsers userMapper)
        {
            _userUpdateDomainService = userUpdateDomainService;
            _userMapper = userMapper;
        }

        /// <summary>
        /// An empty Users collection still leads to one AddMany call, with an empty array. The
        /// method returns true whenever AddMany returns without throwing.
        /// </summary>
        public bool Import(UsersExport model)
        {
            // ToArray maps every user before AddMany is called, so a mapping failure throws before
            // any user is passed on.
            var usersToAdd = model.Users
                .Select(u => _userMapper.ToUser(new UserImportModel(u)))
                .ToArray();

            _userUpdateDomainService.AddMany(usersToAdd);

            return true;
        }
    }
}
