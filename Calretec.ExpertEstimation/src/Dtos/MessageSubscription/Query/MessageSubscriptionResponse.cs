using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.MessageSubscription.Query
{
    /// <summary>
    ///     Response to a request to unsubscribe from any/all messages for a project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UnsubscribeForProjectMessagesResponse : ResponseBase
    {
        /// <summary>
        /// Tag 1000 is fixed by the wire contract, so renumbering it breaks clients and servers
        /// built against the other number. The list starts empty, so callers can add to it without
        /// a null check.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Info messages use tag 1001, kept clear of the error tag so both lists round-trip
        /// independently.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    /// <summary>
    ///     Response to a request to subscribe to messages for linked projects.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SubscribeToLinkedProjectsResponse : ResponseBase
    {
        /// <summary>
        /// These overrides repeat the tags 1000 and 1001 used by the other responses, so every
        /// response carries its message lists the same way on the wire.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    /// <summary>
    ///     Response to a request to update project subscription linkages.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateLinkedProjectSubscriptionsResponse : ResponseBase
    {
        /// <summary>
        /// Starting with an empty list means a reply with no errors still serializes and reads back
        /// as empty rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
