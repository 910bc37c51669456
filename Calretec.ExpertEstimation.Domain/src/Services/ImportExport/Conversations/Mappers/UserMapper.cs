/*
 * Converts users between the domain entity and the export and import models by passing each field
 * to a constructor.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers
{
    public class UserMapper : ChatImportExportServiceBase, IMapUsers
    {
        public UserExportModel ToExportModel(User user) =>
            new UserExportModel(user.Id, user.UserName, user.WindowsUserSddl, user.DisplayName, user.LastOnline);

        /// <summary>
        /// The import model's UserToken fills the first constructor argument, the same position
        /// that user.Id takes on export.
        /// </summary>
        public User ToUser(UserImportModel model) => new User(model.UserToken, model.UserName, model.WindowsUserSddl, model.DisplayName, model.LastOnline);
    }
}
