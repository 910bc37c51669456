/*
 * Declares the WCF query contract named ConnectedUsers, which fetches either all connected users
 * or one. It shares the ConnectedClients DTO namespace with the command contract.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "ConnectedUsers")]
    public interface IConnectedUsersQueryService
    {
        #region GetConnectedUsers

        [OperationContract, ProtoBehavior]
        GetConnectedUsersResponse GetConnectedUsers(GetConnectedUsersRequest request);

        #endregion GetConnectedUsers

        #region GetConnectedUser

        [OperationContract, ProtoBehavior]
        GetConnectedUserResponse GetConnectedUser(GetConnectedUserRequest request);

        #endregion GetConnectedUser
    }
}
