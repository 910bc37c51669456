/*
 * Shares a metrics array between the metric summary and metric details reports, which differ only
 * in item type: plain metric results for the summary, results with calculation sheets for the
 * details. Both concrete types just forward their constructors to this base, which forwards to
 * ReportDto.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    /// <summary>
    /// Tags 1000 and 2000 let protobuf-net record which concrete report a message holds; changing
    /// or reusing them would stop previously written data from reading back as the same type.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(1000, typeof(MetricSummaryReportDto))]
    [ProtoInclude(2000, typeof(MetricDetailsReportDto))]
    public abstract class MetricReportDtoBase<TChildDto> : ReportDto
        where TChildDto : IMetricReportItemDto
    {
        /// <summary>
        /// Starts as an empty array, not null, and OverwriteList replaces it entirely on
        /// deserialization.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public TChildDto[] Metrics { get; set; } = System.Array.Empty<TChildDto>();

        protected MetricReportDtoBase()
        {

        }

        protected MetricReportDtoBase(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class MetricSummaryReportDto : MetricReportDtoBase<MetricReportDto>
    {
        public MetricSummaryReportDto()
        {
        }

        public MetricSummaryReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }

    [DataContract]
    [ProtoContract]
    public class MetricDetailsReportDto : MetricReportDtoBase<MetricCalculationSheetReportDto>
    {
        public MetricDetailsReportDto()
        {
        }

        public MetricDetailsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
