/*
 * Converts conversation-system entities to and from their transfer models in both directions.
 * Conversations become export models and are rebuilt from import models, and users are handled the
 * same way.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers
{
    public interface IMapConversations
    {
        ConversationExportModel ToExportModel(Conversation model);
        Conversation ToConversation(ConversationImportModel model);
    }

    public interface IMapUsers
    {
        User ToUser(UserImportModel model);
        UserExportModel ToExportModel(User user);
    }
}
