/*
 * Names a conversation and a user by two Guids; the type has no timestamp field, so no time is
 * sent with the request.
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
    /// Records that a user viewed a conversation now.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SetConversationLastViewedToNowRequest : IRequest
    {
        /// <summary>
        /// Field 1; an unset id arrives as Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid ConversationId { get; set; }

        /// <summary>
        /// Field 2, the viewing user's token id, which is also Guid.Empty if it is left unset.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid UserTokenId { get; set; }
    }
}
