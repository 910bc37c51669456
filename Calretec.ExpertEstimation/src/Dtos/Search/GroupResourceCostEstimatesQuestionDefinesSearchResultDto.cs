/*
 * Holds one question-define search hit in group-resource cost estimates. It carries the group
 * resource's Guid and name, the question define name, the Content text and a Field enum value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class GroupResourceCostEstimatesQuestionDefinesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid GroupResourceId { get; set; }

        /// <summary>
        /// The name travels with the Guid. A null string is not written by protobuf-net and reads
        /// back as null.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string GroupResourceName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string QuestionDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public GroupResourceCostEstimateQuestionDefinesSearchResultField Field { get; set; }
    }
}
