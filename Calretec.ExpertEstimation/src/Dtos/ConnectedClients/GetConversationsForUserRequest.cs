using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Asks for the conversations a user (by user token) takes part in.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetConversationsForUserRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid UserToken { get; set; }
    }
}
