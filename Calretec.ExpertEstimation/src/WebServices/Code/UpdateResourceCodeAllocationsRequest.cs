/*
 * Request holding a list of UpdateResourceCodeAllocationRequestDto entries under tag 1. The list
 * starts empty, so it is non-null on instances built with new.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateResourceCodeAllocationsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateResourceCodeAllocationRequestDto> UpdateResourceCodeAllocationRequests { get; set; } = new List<UpdateResourceCodeAllocationRequestDto>();
    }
}
