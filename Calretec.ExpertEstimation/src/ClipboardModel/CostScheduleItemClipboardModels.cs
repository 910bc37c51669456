using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    /// <summary>
    /// Subtypes of the direct item carry tag 1 in the binary form; tags 101 to 103 are kept clear
    /// of the base type's fields.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [Serializable]
    [ProtoInclude(1, typeof(DirectCostScheduleItemSpecialPasteClipboardModel))]
    public class DirectCostScheduleItemClipboardModel : CostScheduleItemClipboardModel
    {
        /// <summary>
        /// Identifies the matrix item this direct item is tied to, if any.
        /// </summary>
        [ProtoMember(101)]
        [DataMember]
        public MatrixItemIdentifierClipboardModel MatrixItemIdentifier { get; set; }

        [ProtoMember(102)]
        [DataMember]
        public decimal? ProvisionalSum { get; set; }

        [ProtoMember(103)]
        [DataMember]
        public bool IsHidden { get; set; }
    }

    /// <summary>
    /// Declares only its special paste subtype; it adds no fields of its own.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [Serializable]
    [ProtoInclude(1, typeof(OverheadCostScheduleItemSpecialPasteClipboardModel))]
    public class OverheadCostScheduleItemClipboardModel : CostScheduleItemClipboardModel
    { }

    /// <summary>
    ///     A DTO containing information that can be used to reconstitute a direct cost schedule item with field values in an arbitrary chaos state
    /// </summary>
    [ProtoContract]
    [Serializable]
    [DataContract]
    public class DirectCostScheduleItemSpecialPasteClipboardModel : DirectCostScheduleItemClipboardModel
    {
        /// <summary>
        /// Tags 201 to 203 sit apart from the parent's 101 range so the subtype's fields do not
        /// clash.
        /// </summary>
        [ProtoMember(201)]
        [DataMember]
        public DirectCostScheduleItemFields Fields { get; set; }

        /// <summary>
        /// Resource name is carried as text so it can be matched in the target project.
        /// </summary>
        [ProtoMember(202)]
        [DataMember]
        public string ResourceName { get; set; }

        [ProtoMember(203)]
        [DataMember]
        public string ResourceNameAsCostEstimate { get; set; }
    }

    /// <summary>
    ///     A DTO containing information that can be used to reconstitute a overhead cost schedule item with field values in an arbitrary chaos state
    /// </summary>
    [ProtoContract]
    [Serializable]
    [DataContract]
    public class OverheadCostScheduleItemSpecialPasteClipboardModel : OverheadCostScheduleItemClipboardModel
    {
        /// <summary>
        /// Uses the same 201 to 203 tags as the direct subtype, which is allowed because they are
        /// separate types.
        /// </summary>
        [ProtoMember(201)]
        [DataMember]
        public OverheadCostScheduleItemFields Fields { get; set; }

        [ProtoMember(202)]
        [DataMember]
        public string ResourceName { get; set; }

        [ProtoMember(203)]
        [DataMember]
        public string ResourceNameAsCostEstimate { get; set; }
    }
}
