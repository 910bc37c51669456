/*
 * Serializable previous-state record for an overhead schedule item: the item's re-insert model
 * plus the shared cost schedule formula snapshot. It is keyed by the item id through the base, in
 * the same way as the formula restore record that wraps it.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Runtime.Serialization;

    using CostSchedule;

    using ProtoBuf;

    using ReInsert;

    using Shared;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemPreviousStateForFormulaProrataDto : PreviousStateDtoBase
    {
        // ReSharper disable once UnusedMember.Local - required for protocol buffers
        protected OverheadCostScheduleItemPreviousStateForFormulaProrataDto()
        {
        }

        /// <summary>
        /// A null item throws when its Id is read; the formula snapshot is stored unchecked and may
        /// be null.
        /// </summary>
        public OverheadCostScheduleItemPreviousStateForFormulaProrataDto(
            OverheadCostScheduleItemReInsertModel originalCostScheduleItem,
            CostScheduleItemFormulaChangingPreviousStateDto previousFormulaState)
        {
            OriginalCostScheduleItem = originalCostScheduleItem;
            PreviousFormulaState = previousFormulaState;
            Id = originalCostScheduleItem.Id;
        }

        [ProtoMember(
            1)]
        [DataMember]
        public OverheadCostScheduleItemReInsertModel OriginalCostScheduleItem { get; set; }

        /// <summary>
        /// Typed as the shared cost schedule formula snapshot, not as the overhead formula snapshot
        /// type declared in this namespace.
        /// </summary>
        [ProtoMember(
            2)]
        [DataMember]
        public CostScheduleItemFormulaChangingPreviousStateDto PreviousFormulaState { get; set; }
    }
}
