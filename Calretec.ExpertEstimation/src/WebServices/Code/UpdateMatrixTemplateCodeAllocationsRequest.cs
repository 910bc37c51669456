/*
 * Request holding a list of UpdateMatrixTemplateCodeAllocationRequestDto entries under tag 1, each
 * naming its own matrix, template, code set and code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplateCodeAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateMatrixTemplateCodeAllocationRequestDto> UpdateMatrixTemplateCodeAllocationRequests { get; set; } = new List<UpdateMatrixTemplateCodeAllocationRequestDto>();
    }
}
