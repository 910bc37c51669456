/*
 * Extends a metric result with the lines of its calculation sheet.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class MetricCalculationSheetReportDto : MetricReportDto
    {
        /// <summary>
        /// Numbered 8, after the base's members 1 to 7; the base includes this type under tag 100.
        /// </summary>
        [DataMember]
        [ProtoMember(8, OverwriteList = true)]
        public List<MetricCalculationSheetReportLineDto> CalculationSheetLines { get; set; } = new List<MetricCalculationSheetReportLineDto>();
    }
}
