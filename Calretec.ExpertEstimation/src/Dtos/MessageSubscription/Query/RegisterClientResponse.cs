/*
 * Response DTO returned when a client registers. It holds the registration result, or the error
 * and info messages of the call.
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
    /// Response to registering a client: the id and token the server gave it.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RegisterClientResponse : ResponseBase
    {
        /// <summary>
        /// Tag 1. Its ClientId is the value that the subscribe, update and unregister requests
        /// carry afterwards.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public RegistrationResultDto RegistrationResult { get; set; }

        /// <summary>
        /// Tag 1000, well clear of the payload tag. The list starts empty rather than null.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Tag 1001. This list also starts empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
