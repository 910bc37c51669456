using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    /// <summary>
    /// Pairs a selected source item and its children with the target position they land on. The
    /// subtype tags 1001 and 1002 must stay fixed.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]
    [ProtoInclude(1001, typeof(DataRelayDirectCostScheduleItemClipboardModel))]
    [ProtoInclude(1002, typeof(DataRelayOverheadCostScheduleItemClipboardModel))]
    public abstract class DataRelayCostScheduleItemClipboardModel<T> : IAmAClipboardModel where T : CostScheduleItemClipboardModel
    {
        protected DataRelayCostScheduleItemClipboardModel()
        {
            // Keeps ChildItems non-null when no children were copied.
            ChildItems = Array.Empty<T>();
        }
        
        /// <summary>
        /// A derived cost schedule item to add to the project.
        /// This is the cost schedule item that was selected by the users.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public T SourceItem { get; set; }

        /// <summary>
        /// A collection of child cost schedule items that are added with the derived item.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public T[] ChildItems { get; set; }

        /// <summary>
        /// TargetItemId, TargetItemLineNumber, TargetItemQuantity and TargetItemMode describe the
        /// destination item, not the source.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Guid TargetItemId { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int TargetItemLineNumber { get; set; }
        
        /// <summary>
        /// Null keeps "no target quantity" apart from zero.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public decimal? TargetItemQuantity { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public CostEstimateCalculationMode TargetItemMode { get; set; }
    }

    /// <summary>
    /// Fixes T to the direct item type. Protobuf subtype tag 1001.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class DataRelayDirectCostScheduleItemClipboardModel : DataRelayCostScheduleItemClipboardModel<DirectCostScheduleItemClipboardModel>
    {
    }

    /// <summary>
    /// Fixes T to the overhead item type. Protobuf subtype tag 1002.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class DataRelayOverheadCostScheduleItemClipboardModel : DataRelayCostScheduleItemClipboardModel<OverheadCostScheduleItemClipboardModel>
    {
    }
}
