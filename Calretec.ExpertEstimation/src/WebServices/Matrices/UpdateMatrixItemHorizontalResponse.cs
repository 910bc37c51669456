/*
 * Response to updating a matrix item's horizontal value, with no payload of its own: just the
 * inherited error and info message lists, given tags 1000 and 1001 here.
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
    public class UpdateMatrixItemHorizontalResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }
    }
}
