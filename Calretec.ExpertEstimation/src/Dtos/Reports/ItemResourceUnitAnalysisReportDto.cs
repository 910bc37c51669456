/*
 * Holds the item resource unit analysis report: direct and overhead items in separate lists, plus
 * report-wide totals keyed by unit name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ItemResourceUnitAnalysisReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<ItemResourceUnitAnalysisReportItemDto> DirectItems { get; set; } = new List<ItemResourceUnitAnalysisReportItemDto>();

        [DataMember]
        [ProtoMember(2)]
        public List<ItemResourceUnitAnalysisReportItemDto> OverheadItems { get; set; } = new List<ItemResourceUnitAnalysisReportItemDto>();

        [DataMember]
        [ProtoMember(3)]
        public Dictionary<string, decimal> UnitTotals { get; set; } = new Dictionary<string, decimal>();

        /// <summary>
        /// Protected, so outside code must supply messages and a tender number; it relies on
        /// ReportDto's own parameterless constructor.
        /// </summary>
        protected ItemResourceUnitAnalysisReportDto()
        {

        }

        public ItemResourceUnitAnalysisReportDto(IEnumerable<Projects.ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
