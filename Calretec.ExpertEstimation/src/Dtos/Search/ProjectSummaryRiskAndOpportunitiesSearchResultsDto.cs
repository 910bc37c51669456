/*
 * Holds risk-and-opportunities search hits, each pairing a Content string with a Field enum value
 * and a LineNumber. The wrapper collects the hits in one serializable list.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class ProjectSummaryRiskAndOpportunitiesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public ProjectSummaryRiskAndOpportunitiesSearchResultField Field
        {
            get; set;
        }

        /// <summary>
        /// LineNumber is a plain int, so a hit serialized without it reads back as 0.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public int LineNumber
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class ProjectSummaryRiskAndOpportunitiesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<ProjectSummaryRiskAndOpportunitiesSearchResultDto> Results
        {
            get; set;
        } = new List<ProjectSummaryRiskAndOpportunitiesSearchResultDto>();
    }
}
