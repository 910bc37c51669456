/*
 * Defines a search-hit record (matched text, an enum naming its field, a line number) and a
 * wrapper that holds a list of such hits. Both are marked for protobuf-net and DataContract
 * serialization.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class ProjectSummaryPostmarginAdjustmentsSearchResultDto
    {
        /// <summary>
        /// ProtoMember numbers are the wire tags. They must stay unique within the class and must
        /// not change, or data written earlier decodes into the wrong members.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public ProjectSummaryPostmarginAdjustmentsSearchResultField Field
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
    public class ProjectSummaryPostmarginAdjustmentsSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<ProjectSummaryPostmarginAdjustmentsSearchResultDto> Results
        {
            get; set;
        } = new List<ProjectSummaryPostmarginAdjustmentsSearchResultDto>();
    }
}
