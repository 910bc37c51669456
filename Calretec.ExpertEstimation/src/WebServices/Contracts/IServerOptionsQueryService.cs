/*
 * Two protobuf-serialized WCF request/response operations, one for chat state and one for
 * conversation settings.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ServerOptions.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// The attribute sets the contract's XML namespace, not its Name, so the contract name defaults
    /// to the interface name.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Namespace = "Server Options")]
    public interface IServerOptionsQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetChatStateResponse GetChatState(GetChatStateRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetConversationSettingsResponse GetConversationSettings(GetConversationSettingsRequest request);
    }
}
