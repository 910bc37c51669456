using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// The matrix items a paste added (Inserted) and the earlier state of the items it updated
    /// (Original), so the paste can be undone.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PasteMatrixItemResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public List<MatrixItemPasteResponseDto> Inserted { get; set; } = new List<MatrixItemPasteResponseDto>();

        [DataMember]
        [ProtoMember(2)]
        public List<MatrixItemPasteResponseDto> Original { get; set; } = new List<MatrixItemPasteResponseDto>();

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
