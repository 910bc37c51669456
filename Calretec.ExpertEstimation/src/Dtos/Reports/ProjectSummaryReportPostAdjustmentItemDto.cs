/*
 * One post-adjustment line of the summary report. Unlike PostMarginAdjustmentDto, its Amount is
 * not nullable and defaults to zero.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ProjectSummaryReportPostAdjustmentItemDto
    {
        [DataMember, ProtoMember(1)]
        public string Description { get; set; }

        [DataMember, ProtoMember(2)]
        public decimal Amount { get; set; }
    }
}
