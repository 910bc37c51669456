/*
 * Builds on IModelDataProvider's load and clear cycle to get or create a conversation for a
 * connected user id, read messages by conversation id, send a message with a publish flag, and
 * mark a conversation as viewed now.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ConnectedClients;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface IClientConversationProvider : IModelDataProvider
    {
        IConversationModel GetOrCreateConversation(Guid connectedUserId);
        IEnumerable<IConversationMessageModel> GetMessages(Guid conversationId);
        void SendConversationMessage(Guid conversationId, IConversationMessageModel messageModel, bool publish);
        void SetConversationLastViewedToNow(Guid conversationModelId);
    }
}
