using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// The fields every conversation message carries: the conversation, the sender (by user token),
    /// when it was sent, its text and an optional payload. IsDataMessage tells a data message (with
    /// a payload) from a text message.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(100, typeof(SendConversationTextMessageRequestDto))]
    [ProtoInclude(101, typeof(SendConversationDataMessageRequestDto))]
    [ProtoInclude(102, typeof(ConversationMessageDto))]
    public abstract class ConversationMessageDtoBase
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ConversationId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid MessageId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid SendingUserToken { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public bool IsDataMessage { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public DateTime MessageSentTime { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string Message { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public byte[] Payload { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public PayloadDataType PayloadDataType { get; set; }
    }

    /// <summary>
    /// A text message a client sends into a conversation.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SendConversationTextMessageRequestDto : ConversationMessageDtoBase
    {
    }

    /// <summary>
    /// A data message (with a payload) a client sends into a conversation.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SendConversationDataMessageRequestDto : ConversationMessageDtoBase
    {
    }
}
