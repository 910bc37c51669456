/*
 * Carries search hits on independent cost estimate lines within subcontractor comparisons. Each
 * record holds subcontractor and line Guids, the comparison and subcontractor names, a LineNumber,
 * the matched Content and a Field enum value, and the wrapper lists them. The quotation comparison
 * counterpart has an extra comparison Guid at tag 3, so from tag 3 onward the two classes' tags do
 * not line up.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class SubcontractorComparisonIndependentCostEstimateSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid IndependentCostEstimateLineId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public string SubcontractorComparisonName
        {
            get; set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string SubcontractorName
        {
            get; set;
        }

        [ProtoMember(5)]
        [DataMember]
        public int LineNumber
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(7)]
        [DataMember]
        public SubcontractorComparisonIndependentCostEstimateSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class SubcontractorComparisonIndependentCostEstimateSearchResultsDto
    {
        /// <summary>
        /// A fresh wrapper holds an empty, non-null list; only an explicit null assignment makes
        /// Results null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<SubcontractorComparisonIndependentCostEstimateSearchResultDto> Results
        {
            get; set;
        } = new List<SubcontractorComparisonIndependentCostEstimateSearchResultDto>();
    }
}
