/*
 * Maps int keys to grouping customisations, kept separately for the direct and overhead schedules.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectAnalysisReportScheduleGroupingCustomisationDto
    {
        /// <summary>
        /// Both dictionaries start empty rather than null, and a key can appear in one without
        /// appearing in the other.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<int, ProjectAnalysisReportGroupingCustomisationDto> Direct { get; set; } = new Dictionary<int, ProjectAnalysisReportGroupingCustomisationDto>();

        [DataMember]
        [ProtoMember(2)]
        public Dictionary<int, ProjectAnalysisReportGroupingCustomisationDto> Overhead { get; set; } = new Dictionary<int, ProjectAnalysisReportGroupingCustomisationDto>();
    }
}
