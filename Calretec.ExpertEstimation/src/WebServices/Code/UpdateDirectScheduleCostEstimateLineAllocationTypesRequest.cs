/*
 * Request holding a list of UpdateScheduleEstimateLineCodeAllocationTypeRequestDto entries under
 * tag 1, so one request can set types for several estimate line and code pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleCostEstimateLineAllocationTypesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateScheduleEstimateLineCodeAllocationTypeRequestDto>
            UpdateDirectScheduleCostEstimateLineAllocationTypesRequests { get; set; } = new List<UpdateScheduleEstimateLineCodeAllocationTypeRequestDto>();
    }
}
