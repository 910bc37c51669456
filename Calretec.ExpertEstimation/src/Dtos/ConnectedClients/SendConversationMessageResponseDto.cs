using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Outcome of sending a conversation message: whether it was sent and to how many clients.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SendConversationMessageResponseDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ConversationMessageId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public bool MessageSent { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int MessageSentCount { get; set; }
    }
}
