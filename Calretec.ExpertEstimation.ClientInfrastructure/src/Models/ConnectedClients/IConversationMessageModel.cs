/*
 * Describes one conversation entry with sender, timing, text, a PayloadDataType and a
 * ResourceScheduleClipboardModel payload, plus settable flags that mark data messages, date
 * separators and seen state.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums.Conversation;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients
{
    public interface IConversationMessageModel
    {
        Guid SendingUserToken { get; } //For history if this is from a persisted conversation
        Guid MessageId { get; }
        DateTime MessageSentTime { get; }
        string SenderDisplayName { get; }
        PayloadDataType PayloadDataType { get; }
        string Message { get; }
        bool IsDataMessage { get; set; }
        bool IsDateSeparator { get; set; }
        bool IsMessageProcessed { get; }
        /// <summary>
        /// SenderDisplayName has only a getter here, so callers change the shown sender name
        /// through this method.
        /// </summary>
        void SetDisplayName(string name);
        ResourceScheduleClipboardModel ResourcePayload { get; set; }
        bool Seen { get; set; }
    }
}
