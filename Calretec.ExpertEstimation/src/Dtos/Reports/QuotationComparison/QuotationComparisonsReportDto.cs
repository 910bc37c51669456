/*
 * Summary report with one row per quotation comparison, giving its resource count, the selected
 * quoter's name, total and status, a percent difference, and the quotation status. Both classes
 * are mutable through public setters. Every row field except ResourceCount is nullable, so the
 * selected-quoter values can stay null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

[DataContract]
[ProtoContract]
public class QuotationComparisonsReportDto : ReportDto
{
    /// <summary>
    /// Serves deserialization and later filling, and passes empty base values to ReportDto.
    /// </summary>
    public QuotationComparisonsReportDto()
        : base([], string.Empty)
    {
    }
    public QuotationComparisonsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
        : base(projectMessages, projectTenderNumber)
    {
    }

    [DataMember]
    [ProtoMember(1)]
    public List<QuotationComparisonsItemReportDto> Comparisons { get; set; } = [];
}

[DataContract]
[ProtoContract]
public class QuotationComparisonsItemReportDto
{
    [DataMember]
    [ProtoMember(1)]
    public string? Name { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public string? Description { get; set; }

    /// <summary>
    /// This is the only non-nullable row field, so it reads 0 when it is not set.
    /// </summary>
    [DataMember]
    [ProtoMember(3)]
    public int ResourceCount { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public string? SelectedQuoterName { get; set; }

    [DataMember]
    [ProtoMember(5)]
    public decimal? SelectedQuoterTotal { get; set; }

    [DataMember]
    [ProtoMember(6)]
    public string? SelectedQuoterStatus { get; set; }

    [DataMember]
    [ProtoMember(7)]
    public decimal? PercentDifference { get; set; }

    [DataMember]
    [ProtoMember(8)]
    public string? QuotationStatus { get; set; }
}
