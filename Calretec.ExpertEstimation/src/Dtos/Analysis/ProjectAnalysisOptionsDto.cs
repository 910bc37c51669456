/*
 * Options that shape a project analysis: the schedule grouping customisations, whether zero-value
 * summary items are hidden, and which detail sections (provisional sums, post- and
 * pre-adjustments, risks and opportunities) are shown.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis
{
    [ProtoContract]
    [DataContract]
    public class ProjectAnalysisOptionsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public ScheduleGroupingCustomisationDto ScheduleGroupingOptions { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool HideZeroValueSummaryItems { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool ShowProvisionalSumDetails { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool ShowPostAdjustmentDetails { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public bool ShowPreAdjustmentDetails { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public bool ShowRiskAndOpportunitiesDetails { get; set; }
    }
}
