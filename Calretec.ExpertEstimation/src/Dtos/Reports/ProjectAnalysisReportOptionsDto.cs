/*
 * Carries the options for the project analysis report: whether zero-value summary rows are hidden,
 * per-schedule grouping customisations, and which detail sections are shown.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectAnalysisReportOptionsDto
    {
        [DataMember]
        [ProtoMember(1)]
        public bool HideZeroValueSummaryItems { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null unless set.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public ProjectAnalysisReportScheduleGroupingCustomisationDto ScheduleGroupingOptions { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool ShowProvisionalSumDetails { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public bool ShowPostAdjustmentDetails { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public bool ShowRiskOpportunitiesDetails { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public bool ShowPreAdjustmentDetails { get; set; }
    }
}
