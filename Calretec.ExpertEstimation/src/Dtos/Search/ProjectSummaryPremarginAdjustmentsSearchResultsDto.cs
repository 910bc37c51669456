/*
 * Has the same shape as the postmargin types: one hit carries Content, Field and LineNumber, and
 * the wrapper holds a list of hits. Either protobuf-net or DataContractSerializer can serialize
 * them.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class ProjectSummaryPremarginAdjustmentsSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public ProjectSummaryPremarginAdjustmentsSearchResultField Field
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public int LineNumber
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class ProjectSummaryPremarginAdjustmentsSearchResultsDto
    {
        /// <summary>
        /// The initializer gives every newly constructed wrapper an empty list, so callers can add
        /// hits at once. A setter call can still replace it with null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ProjectSummaryPremarginAdjustmentsSearchResultDto> Results
        {
            get; set;
        } = new List<ProjectSummaryPremarginAdjustmentsSearchResultDto>();
    }
}
