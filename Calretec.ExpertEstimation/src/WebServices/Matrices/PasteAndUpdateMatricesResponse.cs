/*
 * Response to pasting and updating matrices, returning a list of MatrixPasteResponseDto results
 * beside the inherited error and info message lists.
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
    public class PasteAndUpdateMatricesResponse : ResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; }

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; }

        /// <summary>
        /// Starts empty, so under protobuf-net a reply with no paste results reads back as an empty
        /// list rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<MatrixPasteResponseDto> PasteResponses { get; set; } = new List<MatrixPasteResponseDto>();
    }
}
