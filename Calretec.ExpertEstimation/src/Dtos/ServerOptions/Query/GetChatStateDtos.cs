/*
 * Declares request and response pairs for reading the chat on/off state and the conversation
 * settings, plus a request for API settings. Each response overrides ResponseBase's message lists
 * to tag them 1000 and 1001, which leaves tag 1 for its payload. The requests carry a flag or a
 * ConversationSettingsDto, and the settings are null when a caller leaves them unset.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ServerOptions.Query
{
    [ProtoContract]
    [DataContract]
    public class GetChatStateRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public bool IsEnabled { get; set; }
    }
    [ProtoContract]
    [DataContract]
    public class GetChatStateResponse : ResponseBase
    {
        /// <summary>
        /// This IsEnabled is separate from the request's IsEnabled; each class numbers its tags on
        /// its own, so both use tag 1 without clashing.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool IsEnabled { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class GetConversationSettingsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public ConversationSettingsDto ConversationSettings { get; set; }
    }
    [ProtoContract]
    [DataContract]
    public class GetConversationSettingsResponse : ResponseBase
    {
        /// <summary>
        /// Stays null unless the handler assigns it, because no default instance is created here.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ConversationSettingsDto ConversationSettings { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class GetApiSettingsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Carries the same ConversationSettingsDto type under tag 1 as
        /// GetConversationSettingsRequest.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ConversationSettingsDto ConversationSettings { get; set; }
    }
}
