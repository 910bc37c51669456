/*
 * Declares the WCF query contract named ConversationQueries, which fetches one conversation or the
 * conversations for a user. It is a separate service contract from ConversationCommands and shares
 * that contract's DTO namespace.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "ConversationQueries")]
    public interface IConversationQueryService
    {
        #region GetConversation

        [OperationContract, ProtoBehavior]
        GetConversationResponse GetConversation(GetConversationRequest request);

        #endregion GetConversation

        #region GetConversationsForUser

        [OperationContract, ProtoBehavior]
        GetConversationsForUserResponse GetConversationsForUser(GetConversationsForUserRequest request);

        #endregion GetConversationsForUser
    }
}
