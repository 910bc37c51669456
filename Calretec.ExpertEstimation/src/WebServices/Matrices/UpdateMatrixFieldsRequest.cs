using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// Updates fields of matrices in one call: the name, description, unit and default quantity
    /// changes, each a list of one entry per matrix.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateMatrixFieldsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateMatrixNameRequestDto> NameRequests { get; set; } = new List<UpdateMatrixNameRequestDto>();

        [DataMember]
        [ProtoMember(2)]
        public List<UpdateMatrixDescriptionRequestDto> DescriptionRequests { get; set; } = new List<UpdateMatrixDescriptionRequestDto>();

        [DataMember]
        [ProtoMember(3)]
        public List<UpdateMatrixUnitRequestDto> UnitRequests { get; set; } = new List<UpdateMatrixUnitRequestDto>();

        [DataMember]
        [ProtoMember(4)]
        public List<UpdateMatrixDefaultQuantityRequestDto> DefaultQuantityRequests { get; set; } = new List<UpdateMatrixDefaultQuantityRequestDto>();
    }
}
