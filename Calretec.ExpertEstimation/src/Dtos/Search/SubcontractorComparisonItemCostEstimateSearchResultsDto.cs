/*
 * Carries search hits on item cost estimate lines in subcontractor comparisons. Each record holds
 * item and line Guids, the comparison and subcontractor names, the item's line number and the
 * hit's own LineNumber, the matched Content and a Field enum value, and the wrapper lists them.
 * The attributes let protobuf-net and DataContractSerializer both handle the classes.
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
    public class SubcontractorComparisonItemCostEstimateSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ItemId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid ItemCostEstimateLineId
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

        /// <summary>
        /// Two line numbers travel together: ItemLineNumber at tag 5 and LineNumber at tag 6. Both
        /// are ints defaulting to 0, so an unset value looks the same as a real 0.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public int ItemLineNumber
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public int LineNumber
        {
            get; set;
        }

        [ProtoMember(7)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(8)]
        [DataMember]
        public SubcontractorComparisonItemCostEstimateSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class SubcontractorComparisonItemCostEstimateSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<SubcontractorComparisonItemCostEstimateSearchResultDto> Results
        {
            get; set;
        } = new List<SubcontractorComparisonItemCostEstimateSearchResultDto>();
    }
}
