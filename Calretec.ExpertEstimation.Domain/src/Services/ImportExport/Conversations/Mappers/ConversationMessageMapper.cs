/*
 * Converts single conversation messages between the domain entity and the export and import
 * models, field by field. ConversationMapper calls it for each message in a conversation.
 */
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations.Mappers
{
    public class ConversationMessageMapper : ChatImportExportServiceBase
    {
        public ConversationMessageExportModel ToExportModel(ConversationMessage model) =>
            new ConversationMessageExportModel(
                model.SenderToken,
                model.MessageSentTime,
                model.Message,
                model.Payload,
                model.PayloadDataType,
                model.IsDataMessage);

        /// <summary>
        /// Assigns only sender token, payload, message text, sent time and payload type. Any other
        /// ConversationMessage property keeps the value the constructor gives it.
        /// </summary>
        public ConversationMessage ToConversationMessage(ConversationMessageImportModel model)
        {
            return new ConversationMessage
            {
                SenderToken = model.SenderToken,
                Payload = model.Payload,
                Message = model.Message,
                MessageSentTime = model.MessageSentTime,
                PayloadDataType = model.PayloadDataType
            };
        }
    }
}
