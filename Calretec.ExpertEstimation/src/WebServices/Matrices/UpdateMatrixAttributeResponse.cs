/*
 * Response to updating matrix attributes, returning a list of MatrixAttributeUpdateResponseDto
 * entries together with the inherited error and info message lists.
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
    public class UpdateMatrixAttributeResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// Each entry holds original names and attribute values, and the list starts empty, so an
        /// absent tag reads back as empty.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixAttributeUpdateResponseDto> UpdatedAttributeResponses { get; set; } = new List<MatrixAttributeUpdateResponseDto>();
    }
}
