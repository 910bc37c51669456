/*
 * Serializable pair of an overhead schedule item's re-insert model and its quantity snapshot.
 * Unlike the formula counterpart, it has no base class and no Id, so the key travels with whatever
 * holds it.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Runtime.Serialization;

    using CostSchedule;

    using ProtoBuf;

    using ReInsert;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemPreviousStateForQuantityProrataDto
    {
        [DataMember]
        [ProtoMember(1)]
        public OverheadCostScheduleItemReInsertModel OriginalCostScheduleItem { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public CostScheduleItemQuantityChangingPreviousStateDto PreviousQuantityState { get; set; }
    }
}
