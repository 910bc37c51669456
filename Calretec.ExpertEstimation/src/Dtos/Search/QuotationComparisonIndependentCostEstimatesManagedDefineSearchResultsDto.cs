/*
 * Carries managed-define search hits for the independent cost estimates of a quotation comparison.
 * Each record names the cost estimate, the comparison and the quoter by Guid, adds the comparison,
 * quoter and managed define names, and pairs the matched Content with a value of the
 * QuotationComparisonQuoteManagedDefinesSearchResultsField enum. The wrapper class holds the
 * records in one list for either serializer.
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
    public class QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostEstimateId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid QuotationComparisonId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public Guid QuoterId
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
        public string ManagedDefineName
        {
            get; set;
        }

        [ProtoMember(7)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        /// <summary>
        /// Field uses the QuotationComparisonQuoteManagedDefinesSearchResultsField enum as
        /// declared. protobuf-net writes enums as integers, so changing the enum type or its values
        /// changes what already-stored numbers mean.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public QuotationComparisonQuoteManagedDefinesSearchResultsField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class QuotationComparisonIndependentCostEstimateManagedDefineSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto> Results
        {
            get; set;
        } = new List<QuotationComparisonIndependentCostEstimatesManagedDefinesSearchResultDto>();
    }
}
