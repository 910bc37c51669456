/*
 * Builds the users part of a chat export. Export loads all users from the query service, maps each
 * to its export model through the user mapper, and returns them as an array inside a UsersExport,
 * which is serialized alongside the conversations.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public class UserExportService : ChatImportExportServiceBase, IExportUsers
{
    private readonly IUserQueryDomainService _userQueryService;
    private readonly IMapUsers _userMapper;

    public UserExportService(IUserQueryDomainService userQueryService, IMapUsers userMapper)
    {
        _userQueryService = userQueryService;
        _userMapper = userMapper;
    }

    public UsersExport Export()
    {
        var users = _userQueryService.GetAllUsers();

        return new UsersExport()
        {
            Users = users.Select((User user) => _userMapper.ToExportModel(user)).ToArray()
        };
    }
}
