/*
 * Request holding a list of UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto entries
 * under tag 1. Those entries add an estimate line id to the matrix template entry shape.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplateCostEstimateLineAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto>
            UpdateMatrixTemplateCostEstimateLineCodeAllocationRequests { get; set; } = new List<UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto>();
    }
}
