/*
 * Carries search hits on quotation comparison quotes. Each record has comparison, quoter and
 * quoted-resource Guids with their names, plus the matched Content and a Field enum value, and the
 * wrapper gathers the records into one list. protobuf-net reads the ProtoMember tags 1 to 8, while
 * DataContractSerializer reads the DataMember names.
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
    public class QuotationComparisonQuotesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid QuotationComparisonId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid QuoterId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public string QuotationComparisonName
        {
            get; set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string QuoterName
        {
            get; set;
        }

        /// <summary>
        /// Ids and names alternate across tags 1 to 6. A new member must take an unused tag such as
        /// 9 rather than reuse a number, because protobuf-net matches members by tag, not by
        /// position or name.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public Guid QuotedResourceId
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public string QuotedResourceName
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
        public QuotationComparisonQuoteSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class QuotationComparisonQuotesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<QuotationComparisonQuotesSearchResultDto> Results
        {
            get; set;
        } = new List<QuotationComparisonQuotesSearchResultDto>();
    }
}
