/*
 * Describes one code in the code-set report as a tree node whose Codes list holds more of the same
 * type, so codes can nest to any depth. Each node carries its own quantity, optional income and
 * unit, optional resource usage, and carbon totals keyed by Guid. Both serializers write it
 * through fixed tag numbers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeForCodeSetReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string CodeSetPath { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public decimal? Income { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public decimal Quantity { get; set; }
        [DataMember]
        [ProtoMember(6)]
        public string? Unit { get; set; }
        [DataMember]
        [ProtoMember(7)]
        public bool IsLevel { get; set; }
        [DataMember]
        [ProtoMember(8)]
        public List<CodeForCodeSetReportDto> Codes { get; set; } = new List<CodeForCodeSetReportDto>();
        /// <summary>
        /// Null when no resource usage is attached to this code. Readers must check for null before
        /// reading it.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public ResourceUsagesForReportsDto? ResourceUsage { get; set; }
        [DataMember]
        [ProtoMember(10)]
        public Dictionary<System.Guid, decimal> CarbonFactorTotals { get; set; } = new Dictionary<System.Guid, decimal>();
    }
}
