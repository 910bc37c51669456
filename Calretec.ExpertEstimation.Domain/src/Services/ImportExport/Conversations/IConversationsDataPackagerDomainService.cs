/*
 * Declares small, single-purpose contracts for moving chat data. Two cover whole chat-system
 * export and import, each reporting a bool. The other four export or import either conversations
 * or users through ConversationsExport and UsersExport models.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations
{
    public interface IExportChatSystemData
    {
        /// <summary>
        /// archive defaults to false, so a plain call does a normal export.
        /// </summary>
        bool ExportChatSystem(bool archive = false);
    }

    public interface IImportChatSystemData
    {
        bool ImportChatData();
    }

    public interface IExportConversations
    {
        ConversationsExport Export();
    }
    
    public interface IExportUsers
    {
        UsersExport Export();
    }

    public interface IImportConversations
    {
        bool Import(ConversationsExport model);
    }

    public interface IImportUsers
    {
        bool Import(UsersExport model);
    }

}
