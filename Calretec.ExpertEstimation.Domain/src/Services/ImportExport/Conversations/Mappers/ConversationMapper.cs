/*
 * Converts a conversation entity to its export model and an import model back to an entity.
 * Messages are converted one by one through the injected ConversationMessageMapper. View statuses
 * are copied inline, carrying the SDDL string and the last-viewed value. Each direction produces
 * arrays, so the results are built in full when the method runs.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers
{
    public class ConversationMapper : ChatImportExportServiceBase, IMapConversations
    {
        private readonly ConversationMessageMapper _conversationMessageMapper;

        public ConversationMapper(ConversationMessageMapper messageMapper) : base()
        {
            _conversationMessageMapper = messageMapper;
        }

        /// <summary>
        /// Ids, user tokens, messages and view statuses are passed through in the same order as the
        /// source collections. Nothing is filtered out.
        /// </summary>
        public ConversationExportModel ToExportModel(Conversation model)
        {
            var userConversationStatuses = model.UserConversationViewStatuses.Select(
                c => new ConversationViewStatusExportModel
                {
                    WindowsSddl = c.WindowsSddl,
                    LastViewedConversation = c.LastViewedConversation
                }
                ).ToArray();

            var userMessages = model.Messages
                .Select(i => _conversationMessageMapper.ToExportModel(i))
                .ToArray();

            return new ConversationExportModel(model.Id, model.UserTokens, userMessages, userConversationStatuses);
        }

        public Conversation ToConversation(ConversationImportModel model)
        {
            // Written with the full type name, so it always builds the domain Conversation entity.
            // Each view status is created through the ConversationViewStatus constructor, not with
            // property setters.
            var conversation = new Domain.ConversationEntities.Conversation
            {
                Id = model.Id,
                UserTokens = model.UserTokens,
                Messages = model.Messages
                    .Select(message => _conversationMessageMapper.ToConversationMessage(message))
                    .ToArray(),
                UserConversationViewStatuses = model.ConversationStatuses.Select(
                        c => new ConversationViewStatus(c.WindowsSddl, c.LastViewedConversation)
                    ).ToArray()
            };

            return conversation;
        }
    }
}
