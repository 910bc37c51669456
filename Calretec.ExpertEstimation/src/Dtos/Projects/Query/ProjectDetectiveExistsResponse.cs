/*
 * Response holding one boolean Exists with the error and info message lists, tagged for
 * protobuf-net and DataContractSerializer.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Claims;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class ProjectDetectiveExistsResponse : ResponseBase
    {
        /// <summary>
        /// False is both the default and the value for an unset field, since protobuf-net does not
        /// write a false bool.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool Exists { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
