/*
 * Serializable restore record for an overhead schedule item quantity, giving an explicit item id
 * next to the quantity prorata previous-state pair.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System;
    using System.Runtime.Serialization;

    using CostSchedule;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleItemQuantityRestoreDto
    {
        // ReSharper disable once UnusedMember.Local - required for protocol buffers
        protected OverheadCostScheduleItemQuantityRestoreDto()
        {
        }

        /// <summary>
        /// The id is stored as given and is not compared with the id of the item nested in the
        /// previous state; neither argument is checked for null.
        /// </summary>
        public OverheadCostScheduleItemQuantityRestoreDto(
            Guid id,
            OverheadCostScheduleItemPreviousStateForQuantityProrataDto previousQuantityState)
        {
            Id = id;
            PreviousQuantityState = previousQuantityState;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public OverheadCostScheduleItemPreviousStateForQuantityProrataDto PreviousQuantityState { get; set; }
    }
}
