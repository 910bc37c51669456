/*
 * Request holding a batch of duration update dtos for overhead cost schedule items. The dtos sit
 * in a list under protobuf tag 1, and the list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleDurationRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemDurationRequestDto> Requests { get; set; } = new List<UpdateOverheadCostScheduleItemDurationRequestDto>();
    }
}
