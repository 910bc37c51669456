/*
 * Carries the direct conversation a get-or-create call returns, plus error and info messages, in a
 * form both DataContractSerializer and protobuf-net can write.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Enums.Conversation;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ConnectedClients
{
    /// <summary>
    /// The found or created direct conversation.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetOrCreateDirectConversationResponse : ResponseBase
    {
        /// <summary>
        /// Protobuf field 1; it has no initializer, so it stays null until the handler sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ConversationDto Conversation { get; set; }

        /// <summary>
        /// Field 1000 keeps the error list well apart from the payload's field 1; it starts as an
        /// empty list when the object is built in code.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages at field 1001; changing either number breaks reading by peers that use the
        /// old one.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
