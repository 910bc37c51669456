/*
 * Response to an attribute save that adds no data of its own. It overrides the error and info
 * message lists of ResponseBase and marks them as data members and as protobuf members with tags
 * 1000 and 1001.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// Response to saving take-off attributes, carrying only messages.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SetTakeOffAttributesResponse : ResponseBase
    {
        /// <summary>
        /// Both lists start empty, so a response without messages carries empty lists rather than
        /// null.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
