/*
 * Abstract base for the cost schedule previous-state and restore DTOs registered in its
 * ProtoInclude list. It holds only the item identifier. Tags 10001 to 10008 identify each subtype
 * on the wire. SaveWithIdsThatFailedResponseWithPreviousStates constrains its item type to this
 * base.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [Serializable]
  [ProtoContract]
  [DataContract]
  [ProtoInclude(10001, typeof(CostSchedule.CostScheduleItemFormulaChangingPreviousStateDto))]
  [ProtoInclude(10002, typeof(CostSchedule.CostScheduleItemQuantityChangingPreviousStateDto))]
  [ProtoInclude(10003, typeof(DirectCostSchedule.DirectCostScheduleItemFormulaRestoreDto))]
  [ProtoInclude(10004, typeof(DirectCostSchedule.DirectCostScheduleItemNominationChangingPreviousStateDto))]
  [ProtoInclude(10005, typeof(DirectCostSchedule.DirectCostScheduleItemPreviousStateForFormulaProrataDto))]
  [ProtoInclude(10006, typeof(DirectCostSchedule.DirectCostScheduleItemProvisionalSumChangingPreviousStateDto))]
  [ProtoInclude(10007, typeof(OverheadCostSchedule.OverheadCostScheduleItemFormulaRestoreDto))]
  [ProtoInclude(10008, typeof(OverheadCostSchedule.OverheadCostScheduleItemPreviousStateForFormulaProrataDto))]
  public abstract class PreviousStateDtoBase
  {
    /// <summary>
    /// Field 100 leaves the low numbers free for subtype members.
    /// </summary>
    [ProtoMember(100)]
    [DataMember]
    public Guid Id { get; set; }
  }
}
