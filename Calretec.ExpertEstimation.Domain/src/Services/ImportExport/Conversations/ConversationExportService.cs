/*
 * Builds the conversations part of a chat export. Export fetches every conversation from the query
 * service, maps each one to its export model through the conversation mapper in the query's order,
 * and returns them as an array inside a ConversationsExport.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public class ConversationExportService : ChatImportExportServiceBase, IExportConversations
{
    private readonly IConversationQueryDomainService _conversationQueryDomainService;
    private readonly IMapConversations _conversationMapper;

    public ConversationExportService(IConversationQueryDomainService conversationQueryDomainService,
        IMapConversations conversationMapper)
    {
        _conversationQueryDomainService = conversationQueryDomainService;
        _conversationMapper = conversationMapper;
    }

    public ConversationsExport Export()
    {
        var conversations = _conversationQueryDomainService.GetConversations();

        // ToArray runs the mapping immediately, so the result no longer depends on the query once
        // Export returns.
        return new ConversationsExport()
        {
            Conversations = conversations.Select((Conversation i) => _conversationMapper.ToExportModel(i)).ToArray()
        };
    }
}
