/*
 * Delivers one or more conversation messages for a single conversation, without project scope.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Conversation
{
    [DataContract]
    [ProtoContract]
    public sealed class ConversationMessageSentMessage : Message
    {
        /// <summary>
        /// Tagged 2 although declared first; the tag, not the declaration order, fixes its wire
        /// position.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid ConversationId { get; set; }

        /// <summary>
        /// OverwriteList replaces the initializer's list when protobuf-net decodes the messages.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<ConversationMessageDto> Messages { get; set; } = new List<ConversationMessageDto>();
    }
}
