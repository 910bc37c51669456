/*
 * Reply holding a single bool, CanOpenProject, plus error and info message lists overridden from
 * ResponseBase, all tagged for protobuf-net and marked for DataContract serialization.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration.Query
{
    [ProtoContract]
    [DataContract]
    public class CanOpenProjectResponse : ResponseBase
    {
        /// <summary>
        /// The bool defaults to false, so a reply that never sets it reads as false.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool CanOpenProject { get; set; }

        /// <summary>
        /// The message lists use tags 1000 and 1001, well apart from the payload tag 1. They start
        /// empty, so a new response has no null lists.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
