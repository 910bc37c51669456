/*
 * Abstract base for one cost schedule item on the clipboard. It holds the item's identity and line
 * position, item number, description, unit, type and state, and its nomination, rates, quantities
 * and duration. It also carries the percentage allocated, user column values, formatting,
 * referenced defines, linked note ids and the item's own nested cost estimate. Direct and overhead
 * subclasses are registered under protobuf tags 1001 and 1002, so data typed as this base restores
 * the correct subclass. The constructor creates the nested estimate and every collection, so a
 * newly built item never exposes them as null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    [ProtoInclude(1001, typeof(DirectCostScheduleItemClipboardModel))]
    [ProtoInclude(1002, typeof(OverheadCostScheduleItemClipboardModel))]
    public abstract class CostScheduleItemClipboardModel : IHaveALineNumber, IHaveUserDefineColumnValues, IIdentifiable, IAmAClipboardModel
    {
        protected CostScheduleItemClipboardModel()
        {
            // Each item owns a separate empty estimate, which in turn starts with an empty line
            // list and empty define arrays.
            CostEstimate = new CostEstimateDetailsClipboardModel();
            UserColumnValues = new Dictionary<Guid, string>();
            ReferencedDefines = new Dictionary<string, ReferencedDefineClipboardModel>();
            LinkedItemNoteIds = new List<Guid>();
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ItemNumber { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Unit { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public bool ExcludedFromProject { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public CostScheduleItemType ItemType { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public CostScheduleItemState ItemState { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public NominationType NominationType { get; set; }

        /// <summary>
        /// Unlike most amounts here, NominationValue is not nullable, so an item without a
        /// nomination still carries 0.
        /// </summary>
        [ProtoMember(10)]
        [DataMember]
        public decimal NominationValue { get; set; }

        /// <summary>
        /// Null means no sell rate has been locked, which keeps that case apart from a locked rate
        /// of 0.
        /// </summary>
        [ProtoMember(11)]
        [DataMember]
        public decimal? LockedSellRate { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public Guid ParentId { get; set; }

        [ProtoMember(14)]
        [DataMember]
        public string Formula { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public decimal? Quantity { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public decimal? EstimatedQuantity { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public Guid? ResourceId { get; set; }

        [ProtoMember(18)]
        [DataMember]
        public string SpreadGroupName { get; set; }

        [ProtoMember(19)]
        [DataMember]
        public CostScheduleItemWeighting ItemWeighting { get; set; }

        /// <summary>
        /// Left nullable like the other amounts, so an absent percentage stays distinct from 0.
        /// </summary>
        [ProtoMember(20)]
        [DataMember]
        public decimal? TotalPercentageAllocated { get; set; }

        [ProtoMember(21)]
        [DataMember]
        public Dictionary<Guid, string> UserColumnValues { get; set; }

        [ProtoMember(22)]
        [DataMember]
        public string Highlight { get; set; }

        [ProtoMember(23)]
        [DataMember]
        public bool Underline { get; set; }
        
        [ProtoMember(24)]
        [DataMember]
        public bool Italics { get; set; }

        [ProtoMember(25)]
        [DataMember]
        public bool Bold { get; set; }

        [ProtoMember(26)]
        [DataMember]
        public Dictionary<string, ReferencedDefineClipboardModel> ReferencedDefines { get; set; }

        [ProtoMember(27)]
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }

        [ProtoMember(28)]
        [DataMember]
        public decimal? Duration { get; set; }

        [ProtoMember(29)]
        [DataMember]
        public List<Guid> LinkedItemNoteIds { get; set; }

        [ProtoMember(30)]
        [DataMember]
        public bool InsertAsChildItem { get; set; }

        [ProtoMember(31)]
        [DataMember]
        public decimal? AnticipatedRate { get; set; }

        [ProtoMember(32)]
        [DataMember]
        public decimal? AnticipatedTotal { get; set; }

        /// <summary>
        /// Field numbers in this class run from 1 to 33 without gaps. A new member needs an unused
        /// number that also avoids the subclass tags 1001 and 1002.
        /// </summary>
        [ProtoMember(33)]
        [DataMember]
        public EstimateRepresents EstimateRepresents { get; set; }
    }
}
