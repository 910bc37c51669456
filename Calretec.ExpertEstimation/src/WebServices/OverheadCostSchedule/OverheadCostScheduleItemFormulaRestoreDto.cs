/*
 * Serializable restore record for an overhead schedule item formula. It pairs the item's re-insert
 * model with its formula prorata previous-state DTO and is keyed by the item's id through the
 * base.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Runtime.Serialization;

    using ReInsert;

    using Shared;

    using ProtoBuf;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemFormulaRestoreDto : PreviousStateDtoBase
    {
        // ReSharper disable once UnusedMember.Local - required for protocol buffers
        protected OverheadCostScheduleItemFormulaRestoreDto()
        {
        }

        /// <summary>
        /// Both arguments are stored as given. The item must not be null, because its Id is read.
        /// </summary>
        public OverheadCostScheduleItemFormulaRestoreDto(
            OverheadCostScheduleItemReInsertModel originalCostScheduleItem,
            OverheadCostScheduleItemPreviousStateForFormulaProrataDto previousState)
        {
            OriginalCostScheduleItem = originalCostScheduleItem;
            PreviousState = previousState;
            // Id is declared on the base and copied from the item, so the record and its item
            // share one key.
            Id = originalCostScheduleItem.Id;
        }

        [ProtoMember(
            1)]
        [DataMember]
        public OverheadCostScheduleItemReInsertModel OriginalCostScheduleItem { get; set; }

        [ProtoMember(
            2)]
        [DataMember]
        public OverheadCostScheduleItemPreviousStateForFormulaProrataDto PreviousState { get; set; }
    }
}
