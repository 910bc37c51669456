/*
 * Declares sending mail to one named recipient, with an optional ConversationSettingsDto, plus a
 * parameterless UpdateSettings call.
 */
using Calretec.ExpertEstimation.Dtos.ServerOptions;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface ISendMailMessages
    {
        void SendMessage(string recipientName, string recipientAddress, string subject, string messageText, ConversationSettingsDto temporarySettings = null);
    
        void UpdateSettings();
    }
}
