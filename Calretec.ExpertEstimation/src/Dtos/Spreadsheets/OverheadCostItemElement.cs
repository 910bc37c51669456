using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// An OverheadCostItem is different from a regular DirectCostItem in that this Item contributes its value to all owned project estimate totals, but it must also
    /// be spread itself onto direct cost items. Contained in this object is information about both its contribution to estimate totals, as well as the actual spreadsheets
    /// it refers to so those totals can be kept up to date.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class OverheadCostItemElement
    {
        /// <summary>
        /// Same fields as DirectCostItemElement; the separate type lets the request list overhead
        /// items apart, since their totals feed every owning estimate and must be refreshed.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool Success { get; set; }
    }
}
