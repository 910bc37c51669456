using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    /// <summary>
    /// The new start date of one activity of a cash flow scenario. In a response, the start date the activity took.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateStartDateRequestDto
    {
        /// <summary>
        /// Protected constructor serves serializers.
        /// </summary>
        protected UpdateStartDateRequestDto() { }

        public UpdateStartDateRequestDto(Guid scenarioId, Guid activityId, DateTime startDate)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            StartDate = startDate;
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
    }
}
