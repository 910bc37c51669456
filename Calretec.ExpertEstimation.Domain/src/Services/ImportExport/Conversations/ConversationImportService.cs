/*
 * Restores conversations from a ConversationsExport. Each exported model is wrapped in a
 * ConversationImportModel and converted to a domain Conversation by the mapper. The whole array is
 * then handed to the update service in a single AddMany call.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public class ConversationImportService : ChatImportExportServiceBase, IImportConversations
{
    private readonly IConversationUpdateDomainService _conversationUpdateDomainService;
    private readonly IMapConversations _conversationMapper;

    public ConversationImportService(IConversationUpdateDomainService conversationUpdateDomainService,
        IMapConversations conversationMapper)
    {
        _conversationUpdateDomainService = conversationUpdateDomainService;
        _conversationMapper = conversationMapper;
    }

    public bool Import(ConversationsExport model)
    {
        var conversations = model.Conversations.Select((ConversationExportModel c) => _conversationMapper.ToConversation(new ConversationImportModel(c))).ToArray();

        _conversationUpdateDomainService.AddMany(conversations);

        // Always reports success; a failure in mapping or in AddMany surfaces only as an
        // exception.
        return true;
    }
}
