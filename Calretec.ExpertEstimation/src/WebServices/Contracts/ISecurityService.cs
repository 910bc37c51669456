/*
 * Declares the WCF contract published under the name Security, through which callers ask the
 * server about its security state, look up users by login, create logins from invitations, and
 * check or list the privileges users hold on nodes or on the server. Every operation takes one
 * request object and returns one response object. ProtoBehavior makes both travel as protobuf-net
 * messages, so client proxies must apply the same behavior to read them.
 */
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "Security")]
    public interface ISecurityService
    {
        [OperationContract]
        [ProtoBehavior]
        GetServerSecurityStateResponse GetServerSecurityState( GetServerSecurityStateRequest request );

        [OperationContract]
        [ProtoBehavior]
        ProjectUserPrivilegeResponse GetProjectUserPrivileges( GetProjectUserPrivilegesRequest request );

        [OperationContract]
        [ProtoBehavior]
        LoginResponse GetUserByLogin( GetUserByLoginRequest request );
        
        [OperationContract]
        [ProtoBehavior]
        CreateLoginResponse CreateLoginWithInvitation( CreateLoginWithInvitationRequest request );

        /// <summary>
        /// HasPrivilegeAtNode and HasServerPrivilege both answer with PrivilegeAtNodeResponse, so
        /// any change to that type affects callers of both.
        /// </summary>
        [ OperationContract ]
        [ ProtoBehavior ]
        PrivilegeAtNodeResponse HasPrivilegeAtNode( HasPrivilegeAtNodeRequest request );

        [ OperationContract ]
        [ ProtoBehavior ]
        PrivilegeAtNodeResponse HasServerPrivilege( HasServerPrivilegeRequest request );

        [OperationContract]
        [ProtoBehavior]
        GetEffectivePrivilegeForAllNodesResponse GetEffectivePrivilegeForAllNodes( GetEffectivePrivilegeForAllNodesRequest request );

        [OperationContract]
        [ProtoBehavior]
        GetAllUserPrivilegesByContainerNodeIdResponse GetAllUserPrivilegesByContainerNodeId(GetAllUserPrivilegesByContainerNodeIdRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetAllUserPrivilegesForNodesResponse GetAllUserPrivilegesForNodes(GetAllUserPrivilegesForNodesRequest request);
    }
}
