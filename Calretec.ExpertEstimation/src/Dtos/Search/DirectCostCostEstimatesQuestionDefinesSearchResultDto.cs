/*
 * Holds one question-define search hit in direct-cost estimates. It carries the schedule item
 * Guid, its line number, the question define name, the Content text and a Field enum value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class DirectCostCostEstimatesQuestionDefinesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int CostScheduleLineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string QuestionDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// The enum goes on the wire as its numeric value, so changing the values of its members
        /// changes what receivers read.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public DirectCostCostEstimateQuestionDefinesSearchResultField Field { get; set; }
    }
}
