/*
 * Describes one cost-estimate line in a code allocations report: its allocation amounts,
 * description, formula, line number, quantity, resource and unit. It also carries an excluded flag
 * and text formatting (bold, italics, underline, highlight colour).
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class CostEstimateCodeAllocationsReportLineDto
    {
        /// <summary>
        /// Nested message holding the name, cost and income; it stays null unless set, since no
        /// default is assigned.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public CostEstimateAllocationsDto Allocation { get; set; }

        [DataMember, ProtoMember(2)]
        public string Description { get; set; }

        [DataMember, ProtoMember(3)]
        public string Formula { get; set; }

        [DataMember, ProtoMember(4)]
        public int LineNumber { get; set; }

        [DataMember, ProtoMember(5)]
        public decimal? Quantity { get; set; }

        [DataMember, ProtoMember(6)]
        public string Resource { get; set; }

        [DataMember, ProtoMember(7)]
        public string Unit { get; set; }

        [DataMember, ProtoMember(8)]
        public bool IsExcluded { get; set; }

        [DataMember, ProtoMember(9)]
        public bool IsBold { get; set; }

        [DataMember, ProtoMember(10)]
        public bool IsItalics { get; set; }

        [DataMember, ProtoMember(11)]
        public bool IsUnderlined { get; set; }

        [DataMember, ProtoMember(12)]
        public SerializableColor Highlight { get; set; }
    }
}
