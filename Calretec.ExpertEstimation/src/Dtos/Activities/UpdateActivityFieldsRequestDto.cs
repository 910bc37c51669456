/*
 * Request to change an activity's fields within one scenario. The public constructor requires the
 * scenario id. The protected parameterless one is left for serializers and subclasses.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Activities
{
    [ProtoContract]
    [DataContract]
    public class UpdateActivityFieldsRequestDto
    {
        /// <summary>
        /// Protected, so code outside the type hierarchy cannot build an instance without a
        /// scenario id.
        /// </summary>
        protected UpdateActivityFieldsRequestDto() { }

        public UpdateActivityFieldsRequestDto(Guid scenarioId)
        {
            ScenarioId = scenarioId;
        }

        [ProtoMember(1)]
        [DataMember]
        public ActivityFields Fields { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ScenarioId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int UniqueId { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public DateTime StartDate { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public DateTime FinishDate { get; set; }

        /// <summary>
        /// Starts as an empty array, so a request without predecessors never holds null here.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        [DataMember]
        public string[] Predecessors { get; set; } = Array.Empty<string>();
    }
}
