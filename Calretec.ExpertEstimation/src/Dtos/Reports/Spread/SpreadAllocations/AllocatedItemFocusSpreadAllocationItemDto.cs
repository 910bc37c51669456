using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations
{
    /// <summary>
    /// Allocations has tag 12 although it is declared first. Fields are matched by number, so
    /// declaration order is free, but tags 1 to 17 must not change.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AllocatedItemFocusSpreadAllocationItemDto
    {
        /// <summary>
        /// New instances start with an empty list. Without OverwriteList, protobuf-net appends the
        /// received entries to that list. This is harmless only while the initializer adds none.
        /// </summary>
        [DataMember]
        [ProtoMember(12)]
        public List<AllocatedItemFocusSpreadAllocationsChildItemDto> Allocations { get; set; } =
            new List<AllocatedItemFocusSpreadAllocationsChildItemDto>();

        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ItemNumber { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? Quantity { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? EstimatedRate { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal? EstimatedTotal { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public CostScheduleItemWeighting WeightingMode { get; set; }

        /// <summary>
        /// The sum of the percentage allocated to this item by all the spread allocations in this row
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public decimal? TotalAllocatedPercentage { get; set; }

        /// <summary>
        /// The sum of the amount allocated to this item by all the spread allocations in this row
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public decimal? TotalAllocatedValue { get; set; }

        /// <summary>
        /// Hidden if it's a direct cost item and the client has gone with "only direct-cost items" allocation option (which is basically a stripped view)
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public bool IsHiddenDirectCostItem { get; set; }

        [DataMember]
        [ProtoMember(13)]
        public bool IsExcluded { get; set; }
        [DataMember]
        [ProtoMember(14)]
        public bool IsBold { get; set; }
        [DataMember]
        [ProtoMember(15)]
        public bool IsItalics { get; set; }
        [DataMember]
        [ProtoMember(16)]
        public bool IsUnderlined { get; set; }
        [DataMember]
        [ProtoMember(17)]
        public SerializableColor Highlight { get; set; }
    }
}
