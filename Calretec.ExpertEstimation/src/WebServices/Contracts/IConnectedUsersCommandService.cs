/*
 * Declares the WCF command contract named ConnectedUsersCommand for requesting a user token id,
 * registering one and updating user details. Each operation is a single protobuf-net request and
 * response.
 */
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "ConnectedUsersCommand")]
    public interface IConnectedUsersCommandService
    {
        #region RequestUserTokenId

        /// <summary>
        /// Request and Register are separate operations with separate messages. Nothing in the
        /// contract enforces calling one before the other.
        /// </summary>
        [OperationContract, ProtoBehavior]
        RequestUserTokenIdResponse RequestUserTokenId(RequestUserTokenIdRequest request);

        #endregion RequestUserTokenId

        #region RegisterUserTokenId

        [OperationContract, ProtoBehavior]
        RegisterUserTokenIdResponse RegisterUserTokenId(RegisterUserTokenIdRequest request);

        #endregion RegisterUserTokenId

        #region UpdateUserDetails

        [OperationContract, ProtoBehavior]
        UpdateUserDetailsResponse UpdateUserDetails(UpdateUserDetailsRequest request);

        #endregion UpdateUserDetails
    }
}
