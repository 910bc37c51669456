/*
 * Response to updating a matrix default quantity that carries nothing but the error and info
 * message lists, overridden here so they take protobuf tags 1000 and 1001 and become data contract
 * members.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class UpdateDefaultQuantityResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
