/*
 * Data contracts for the currency analysis report: a report DTO with a base currency, a list of
 * currency codes, direct and overhead item lines and an estimated total, and the item line DTO
 * with quantities, rates, per-key values and display formatting. Both are serialized by
 * protobuf-net by tag number and by the data contract serializer.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Currency
{
    [ProtoContract]
    [DataContract]
    public class CurrencyAnalysisReportDto : ReportDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string BaseCurrencyCode { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<string> CurrencyCodes { get; set; } = new List<string>();

        /// <summary>
        /// Item lists start empty, so a report with no lines, or one deserialized without entries,
        /// has empty lists rather than null.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public List<CurrencyAnalysisReportItemDto> DirectItems { get; set; } = new List<CurrencyAnalysisReportItemDto>();

        [ProtoMember(4)]
        [DataMember]
        public List<CurrencyAnalysisReportItemDto> OverheadItems { get; set; } = new List<CurrencyAnalysisReportItemDto>();

        [ProtoMember(5)]
        [DataMember]
        public decimal EstimatedTotal { get; set; }

        /// <summary>
        /// This constructor takes no arguments and hands the base an empty message list and an
        /// empty tender number instead of null.
        /// </summary>
        public CurrencyAnalysisReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
        {
        }

        public CurrencyAnalysisReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber)
        {
        }
    }

    [ProtoContract]
    [DataContract]
    public class CurrencyAnalysisReportItemDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string ItemNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Quantity, rate and total are nullable, so a line can leave any of them unset.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public decimal? Quantity { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Unit { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal? EstimatedRate { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? EstimatedTotal { get; set; }

        /// <summary>
        /// Two-level map: the outer key is a string, the inner key a ResourceType, and each entry's
        /// value may be null.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public Dictionary<string, Dictionary<ResourceType, decimal?>> CurrencyValues { get; set; } = new Dictionary<string, Dictionary<ResourceType, decimal?>>();

        [ProtoMember(9)]
        [DataMember]
        public bool IsBold { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public bool IsItalics { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public bool IsUnderlined { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public Formatting.SerializableColor Highlight { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public bool ContributesToTotal { get; set; }

        [ProtoMember(14)]
        [DataMember]
        public bool IsExcluded { get; set; }
    }
}
