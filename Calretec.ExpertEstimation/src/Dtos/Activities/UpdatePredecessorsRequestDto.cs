using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    /// <summary>
    /// The new predecessors of one activity of a cash flow scenario, and the number of days to move it by (Offset). In a response, the predecessors the activity took and the offset that undoes the move.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdatePredecessorsRequestDto
    {
        /// <summary>
        /// Protected constructor serves serializers.
        /// </summary>
        protected UpdatePredecessorsRequestDto() { }

        public UpdatePredecessorsRequestDto(Guid scenarioId, Guid activityId, IEnumerable<string> predecessors, int offset = 0)
        {
            ScenarioId = scenarioId;
            ActivityId = activityId;
            Predecessors = predecessors == null ? new List<string>() : new List<string>(predecessors);
            Offset = offset;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid ScenarioId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ActivityId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public List<string> Predecessors { get; set; } = new List<string>();

        [ProtoMember(4)]
        [DataMember]
        public int Offset { get; set; }
    }
}
