/*
 * Describes quotation comparison detail hits: each record identifies the comparison and the quoter
 * by Guid and by name, and carries the matched Content with its Field enum value. The wrapper
 * gathers the records in a list. Both protobuf-net and DataContract attributes are applied, so the
 * classes work with either serializer.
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
    public class QuotationComparisonDetailsSearchResultDto
    {
        /// <summary>
        /// DataMember sets no Order, so DataContractSerializer writes the members alphabetically
        /// (Content, Field, QuotationComparisonId and so on). That order is independent of the
        /// ProtoMember tags 1 to 6.
        /// </summary>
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

        [ProtoMember(5)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public QuotationComparisonDetailsSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class QuotationComparisonDetailsSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<QuotationComparisonDetailsSearchResultDto> Results
        {
            get; set;
        } = new List<QuotationComparisonDetailsSearchResultDto>();
    }
}
