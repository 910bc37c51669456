/*
 * Request holding a batch of anticipated value update dtos for overhead cost schedule items. The
 * dtos sit in a list under protobuf tag 1, and the list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemAnticipatedValueRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> Requests { get; set; } = new List<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto>();
    }
}
