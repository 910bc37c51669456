/*
 * Serializable snapshot of a schedule item's formula and unit, nesting the shared cost schedule
 * quantity snapshot so that quantity state travels with them.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Runtime.Serialization;

    using CostSchedule;

    using ProtoBuf;

    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleItemFormulaChangingPreviousStateDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string Formula { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Unit { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public CostScheduleItemQuantityChangingPreviousStateDto CostScheduleItemQuantityChangingPreviousState { get; set; }
    }
}
