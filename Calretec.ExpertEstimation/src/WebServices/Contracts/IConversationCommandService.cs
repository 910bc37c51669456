/*
 * Declares the WCF command contract named ConversationCommands. It sends text and data messages,
 * gets or creates a direct conversation, and marks a conversation as last viewed now. Each
 * operation exchanges one protobuf-net encoded request and response.
 */
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "ConversationCommands")]
    public interface IConversationCommandService
    {
        #region ConversationTextCommands

        [OperationContract, ProtoBehavior]
        SendConversationTextMessageResponse SendConversationTextMessage(
                                                  SendConversationTextMessageRequest request);

        #endregion ConversationTextCommands

        #region ConversationDataCommands

        [OperationContract, ProtoBehavior]
        SendConversationDataMessageResponse SendConversationDataMessage(
                                                SendConversationDataMessageRequest request);

        #endregion ConversationDataCommands

        #region CreateConversations

        /// <summary>
        /// Finding and creating a direct conversation is one operation, so a client gets either
        /// result in a single round trip without a separate lookup first.
        /// </summary>
        [OperationContract, ProtoBehavior]
        GetOrCreateDirectConversationResponse GetOrCreateDirectConversation(
                                                  GetOrCreateDirectConversationRequest request);

        #endregion CreateConversations

        #region ConversationLastViewedCommands

        [OperationContract, ProtoBehavior]
        SetConversationLastViewedToNowResponse SetConversationLastViewedToNow(
                                          SetConversationLastViewedToNowRequest request);

        #endregion ConversationLastViewedCommands
    }
}
