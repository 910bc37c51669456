/*
 * Report payloads for subcontractor comparison details: an options type with no members, and a
 * report that carries an array of comparisons alongside the ReportDto base data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
  [DataContract, ProtoContract]
  public class SubcontractorComparisonDetailsReportOptionsDto
  {
    public SubcontractorComparisonDetailsReportOptionsDto() { }
  }

  [DataContract, ProtoContract]
  public class SubcontractorComparisonDetailsReportDto : ReportDto
  {
    public SubcontractorComparisonDetailsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
    public SubcontractorComparisonDetailsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }

    /// <summary>
    /// Starts as an empty array, so code iterating Comparisons on a newly built report needs no
    /// null check.
    /// </summary>
    [DataMember, ProtoMember(1)]
    public SubcontractorComparisonDetailsReportComparisonDto[] Comparisons { get; set; } = Array.Empty<SubcontractorComparisonDetailsReportComparisonDto>();
  }
}
