/*
 * One cost-schedule line in a code allocations report. It combines its own figures (estimated rate
 * and total, sell total, quantity), identity, text and formatting with two nested lists:
 * allocations grouped by name and type, and the cost-estimate lines beneath it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class CostScheduleCodeAllocationsReportLineDto
    {
        /// <summary>
        /// Both collections start empty and use OverwriteList, so a deserialized line holds exactly
        /// the decoded entries, and never null when nothing was sent.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<CostScheduleAllocationsByTypeDto> Allocations { get; set; } 
            = new List<CostScheduleAllocationsByTypeDto>();

        [DataMember, ProtoMember(2, OverwriteList = true)]
        public CostEstimateCodeAllocationsReportLineDto[] CostEstimateAllocations { get; set; }
            = Array.Empty<CostEstimateCodeAllocationsReportLineDto>();

        [DataMember, ProtoMember(3)]
        public Guid Id { get; set; }

        [DataMember, ProtoMember(4)]
        public string Description { get; set; }

        /// <summary>
        /// Amounts are nullable, so a line can report no rate, total or quantity instead of a zero.
        /// </summary>
        [DataMember, ProtoMember(5)]
        public decimal? EstimatedRate { get; set; }

        [DataMember, ProtoMember(6)]
        public decimal? EstimatedTotal { get; set; }

        [DataMember, ProtoMember(7)]
        public string Formula { get; set; }

        [DataMember, ProtoMember(8)]
        public string ItemNumber { get; set; }

        /// <summary>
        /// LineNumber is an int position, while ItemNumber above is free text.
        /// </summary>
        [DataMember, ProtoMember(9)]
        public int LineNumber { get; set; }

        [DataMember, ProtoMember(10)]
        public decimal? Quantity { get; set; }

        [DataMember, ProtoMember(11)]
        public string Resource { get; set; }

        [DataMember, ProtoMember(12)]
        public decimal? SellTotal { get; set; }

        [DataMember, ProtoMember(13)]
        public string Unit { get; set; }

        [DataMember, ProtoMember(14)]
        public bool IsExcluded { get; set; }

        [DataMember, ProtoMember(15)]
        public bool IsBold { get; set; }

        [DataMember, ProtoMember(16)]
        public bool IsItalics { get; set; }

        [DataMember, ProtoMember(17)]
        public bool IsUnderlined { get; set; }

        [DataMember, ProtoMember(18)]
        public SerializableColor Highlight { get; set; }
    }
}
