using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Sends a data message (a payload such as copied resources) into a conversation.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SendConversationDataMessageRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public SendConversationDataMessageRequestDto MessageRequest { get; set; }
    }
}
