/*
 * Response DTO for unregistering a client. It has no payload, so the outcome shows only in its
 * error and info messages.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.WebServices.Messages;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.MessageSubscription.Query
{
    /// <summary>
    /// Response to unregistering a client, carrying only messages.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UnregisterClientResponse : ResponseBase
    {
        /// <summary>
        /// Protobuf tag 1000. The list starts empty, not null.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Tag 1001. This list starts empty as well.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
