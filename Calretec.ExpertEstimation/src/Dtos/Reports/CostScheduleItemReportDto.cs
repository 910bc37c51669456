/*
 * Represents one cost schedule item in the form a cost estimates report needs, marked for both
 * DataContractSerializer and protobuf-net. Along with its number, description, unit, quantity and
 * estimated rate and total, it carries two sets of per-resource-type totals, the calculation mode,
 * what the estimate total represents, its estimate lines, formatting flags, user-defined column
 * values and item notes. CostEstimatesReportDto holds a flat list of these in Items.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostScheduleItemReportDto
    {

        /// <summary>
        /// Tags run from 1 to 27 with no gaps, so a new member needs tag 28 or higher, which keeps
        /// data that was written earlier readable.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember()]
        [ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember()]
        [ProtoMember(3)]
        public string ItemNumber { get; set; }

        [DataMember()]
        [ProtoMember(4)]
        public string Description { get; set; }

        [DataMember()]
        [ProtoMember(5)]
        public string Unit { get; set; }

        [DataMember()]
        [ProtoMember(6)]
        public decimal? Quantity { get; set; }

        [DataMember()]
        [ProtoMember(7)]
        public CostScheduleItemType ItemType { get; set; }

        [DataMember()]
        [ProtoMember(8)]
        public CostScheduleItemMode Mode { get; set; }

        [DataMember()]
        [ProtoMember(9)]
        public decimal? EstimatedTotal { get; set; }

        [DataMember()]
        [ProtoMember(10)]
        public decimal? EstimatedRate { get; set; }

        [DataMember()]
        [ProtoMember(11)]
        public ResourceUsagesForReportsDto ResourceUsage { get; set; }

        /// <summary>
        /// This dictionary and DirectlyUsedResourceTypeTotals below are separate and both keyed by
        /// ResourceType; nullable values let a type appear as a key with no figure, which is
        /// distinct from the key being absent.
        /// </summary>
        [DataMember()]
        [ProtoMember(12)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();

        [DataMember()]
        [ProtoMember(13)]
        public Dictionary<ResourceType, decimal?> DirectlyUsedResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();

        [DataMember()]
        [ProtoMember(14)]
        public CostEstimateCalculationMode CostEstimateCalulationMode { get; set; }

        [DataMember()]
        [ProtoMember(15)]
        public EstimateRepresents CostEstimateTotalRepresents { get; set; }

        /// <summary>
        /// These lines are the same CostEstimateLineReportDto type that MatrixItemReportDto uses,
        /// so code that formats one kind can take the other.
        /// </summary>
        [DataMember()]
        [ProtoMember(16)]
        public List<CostEstimateLineReportDto> CostEstimateLines { get; set; } = new List<CostEstimateLineReportDto>();

        [DataMember()]
        [ProtoMember(17)]
        public string ResourceName { get; set; }

        [DataMember()]
        [ProtoMember(18)]
        public string Path { get; set; }

        [DataMember()]
        [ProtoMember(19)]
        public bool IsExcluded { get; set; }

        [DataMember()]
        [ProtoMember(20)]
        public bool HasPreceedingPageBreak { get; set; }

        [DataMember()]
        [ProtoMember(21)]
        public MatrixItemIdentifier MatrixIdentifier { get; set; }

        [DataMember()]
        [ProtoMember(22)]
        public bool IsBold { get; set; }

        [DataMember()]
        [ProtoMember(23)]
        public bool IsItalics { get; set; }

        [DataMember()]
        [ProtoMember(24)]
        public bool IsUnderlined { get; set; }

        /// <summary>
        /// Keyed by Guid to match CostEstimatesReportUserDefinedColumnDto.Id;
        /// CostSummaryItemReportDto keys its UserDefinedColumnValues by string instead, so values
        /// cannot be copied between the two without converting the keys.
        /// </summary>
        [DataMember()]
        [ProtoMember(25)]
        public Dictionary<Guid, string> UserDefinedColumnValues { get; set; } = new Dictionary<Guid, string>();

        [DataMember()]
        [ProtoMember(26)]
        public string Formula { get; set; }

        [DataMember()]
        [ProtoMember(27)]
        public List<ItemNoteDto> ItemNotes { get; set; } = new List<ItemNoteDto>();
    }
}
