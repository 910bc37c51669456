using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    /// <summary>
    /// The new finish date of one activity of a cash flow scenario. In a response, the finish date the activity took.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateFinishDateRequestDto
    {
        /// <summary>
        /// Protected constructor serves serializers.
        /// </summary>
        protected UpdateFinishDateRequestDto() { }

        public UpdateFinishDateRequestDto(Guid scenarioId, Guid activityId, DateTime finishDate)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            FinishDate = finishDate;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid ScenarioId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ActivityId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public DateTime FinishDate { get; set; }
    }
}
