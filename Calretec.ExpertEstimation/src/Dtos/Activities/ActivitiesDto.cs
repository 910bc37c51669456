/*
 * Serializable copy of anything that owns activities: an id plus one ActivityDto per child. Since
 * ActivityDto derives from this class and calls this constructor, a whole tree is converted. The
 * ProtoInclude tags let protobuf-net restore the concrete subtype.
 */
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [DataContract]
    [ProtoInclude(10001, typeof(CashFlowScenarioDto))]
    [ProtoInclude(10002, typeof(ReinsertActivityDto))]
    [ProtoInclude(10003, typeof(ActivityDto))]
    public class ActivitiesDto
    {
        public ActivitiesDto() { }

        public ActivitiesDto(IHaveActivities activityHaver)
        {
            Id = activityHaver.Id;

            // Each ActivityDto constructor runs this one again for its own children, so nested
            // activities are copied depth first.
            Activities = activityHaver.Activities.Select(child => { return new ActivityDto(child); }).ToList();
        }

        [DataMember]
        [ProtoMember(1001)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(1002, OverwriteList = true)]
        public List<ActivityDto> Activities { get; set; } = new List<ActivityDto>();
    }
}
