using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    /// <summary>
    /// The new start and finish dates of one activity of a cash flow scenario. In a response, the dates the activity took.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateStartAndFinishDatesRequestDto
    {
        /// <summary>
        /// Protected constructor serves serializers.
        /// </summary>
        protected UpdateStartAndFinishDatesRequestDto() { }

        public UpdateStartAndFinishDatesRequestDto(Guid scenarioId, Guid activityId, DateTime startDate, DateTime finishDate)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            StartDate = startDate;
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
        public DateTime StartDate { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public DateTime FinishDate { get; set; }
    }
}
