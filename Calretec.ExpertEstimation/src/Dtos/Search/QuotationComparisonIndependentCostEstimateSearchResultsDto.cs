/*
 * Carries search hits tied to the independent cost estimate lines of a quotation comparison. Each
 * record holds quoter, line and comparison Guids, the comparison and quoter names, a LineNumber,
 * the matched Content and a Field enum value. The wrapper keeps the records in one list, and both
 * classes are annotated for protobuf-net and DataContractSerializer.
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
    public class QuotationComparisonIndependentCostEstimateSearchResultDto
    {
        /// <summary>
        /// Tags follow their own order in this class: QuoterId is tag 1 here but tag 2 in
        /// QuotationComparisonDetailsSearchResultDto. Decoding one class's bytes as the other would
        /// put values into the wrong members.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid QuoterId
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
        public Guid QuotationComparisonId
        {
            get; set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string QuotationComparisonName
        {
            get; set;
        }

        [ProtoMember(5)]
        [DataMember]
        public string QuoterName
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
        public QuotationComparisonIndependentCostEstimateSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class QuotationComparisonIndependentCostEstimateSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<QuotationComparisonIndependentCostEstimateSearchResultDto> Results
        {
            get; set;
        } = new List<QuotationComparisonIndependentCostEstimateSearchResultDto>();
    }
}
