/*
 * Response to pasting matrices, returning the pasted matrix ids and the MatrixPasteResponseDto
 * entries as two separate lists beside the inherited messages.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class PasteMatricesResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// The two lists are independent members under tags 1 and 2, and nothing in this type keeps
        /// their lengths or order in step.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> PastedMatrixIds { get; set; } = new List<Guid>();

        [ProtoMember(2)]
        [DataMember]
        public List<MatrixPasteResponseDto> PasteResponses { get; set; } = new List<MatrixPasteResponseDto>();
    }
}
