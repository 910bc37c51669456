/*
 * Request wrapper around a single text-message DTO, carried as field 1 by both serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// Sends a text message into a conversation.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SendConversationTextMessageRequest : IRequest
    {
        /// <summary>
        /// A reference with no initializer, so it stays null unless the sender sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public SendConversationTextMessageRequestDto MessageRequest { get; set; }
    }
}
