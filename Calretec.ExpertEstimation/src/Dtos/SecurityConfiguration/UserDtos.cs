/*
 * Defines the user record and the security queries built around it: looking a user up by login,
 * creating a login from an invitation, and checking privileges at a node, on the server or across
 * all nodes. The requests carry only identifiers and codes. The two responses return a UserDto
 * together with either a LoginResult or a message. Every type is marked for both protobuf-net and
 * DataContractSerializer, so each property needs a stable tag that is unique within its class.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration
{
    [ProtoContract]
    [DataContract]
    public class UserDto
    {
        /// <summary>
        /// Lets serializers create an empty instance before setting its properties.
        /// </summary>
        public UserDto()
        {
        }

        /// <summary>
        /// Fills all four properties in one step; the strings are stored as given, null included.
        /// </summary>
        public UserDto(Guid id, string username, string invitation, bool isAdministrator)
        {
            Id = id;
            Username = username;
            Invitation = invitation;
            IsAdministrator = isAdministrator;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Username { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Invitation { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool IsAdministrator { get; set; }
    }
}

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class GetUserByLoginRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// AuthenticationId and AuthenticationType together form the lookup key; this type sends
        /// both as given and checks neither.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string AuthenticationId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public AuthenticationType AuthenticationType { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class CreateLoginWithInvitationRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Same login pair as GetUserByLoginRequest, plus an InvitationCode and the UserName for
        /// the login being created.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string AuthenticationId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public AuthenticationType AuthenticationType { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string InvitationCode { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string UserName { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class HasPrivilegeAtNodeRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Checks one privilege for one user at one node; the ids are Guids, so an unset one
        /// arrives as Guid.Empty rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid UserId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid NodeId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid PrivilegeId { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class HasServerPrivilegeRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Server-level check: it names no node, only the user and the server privilege.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid UserId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ServerPrivilegeId { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class GetEffectivePrivilegeForAllNodesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Unlike HasPrivilegeAtNodeRequest, this names no node, so it asks about one privilege
        /// across all nodes.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid UserId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid PrivilegeId { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class GetAllUserPrivilegesByContainerNodeIdRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid UserId { get; set; }
    }

    /// <summary>
    /// Has the same single UserId member as GetAllUserPrivilegesByContainerNodeIdRequest; the two
    /// differ only by their type.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetAllUserPrivilegesForNodesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid UserId { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class LoginResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public UserDto User { get; set; }

        /// <summary>
        /// The LoginResult enum value is sent as its number under tag 2.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public LoginResult Result { get; set; }

        /// <summary>
        /// The message lists start empty, so handlers can append without a null check.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class CreateLoginResponse : ResponseBase
    {
        /// <summary>
        /// Message is a plain string outcome, separate from the ErrorMessages and InfoMessages
        /// lists.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string Message { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public UserDto User { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
