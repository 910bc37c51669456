using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// A conversation between users (by user token), its messages and when each user (by Windows SDDL)
    /// last viewed it.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ConversationDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid ConversationId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid[] UserTokens { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public List<ConversationMessageDto> ConversationMessages { get; set; } = new List<ConversationMessageDto>();

        [DataMember]
        [ProtoMember(5)]
        public Dictionary<string, DateTime> LastReadByUserId { get; set; } = new Dictionary<string, DateTime>();
    }
}
