/*
 * One provisional-sum line of the summary report, holding a description, an amount and a line
 * number. Nothing here checks that LineNumber is unique or in order.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ProjectSummaryReportProvisionalSumItemDto
    {
        [DataMember, ProtoMember(1)]
        public string Description { get; set; }

        [DataMember, ProtoMember(2)]
        public decimal Amount { get; set; }

        [DataMember, ProtoMember(3)]
        public int LineNumber { get; set; }
    }
}
