/*
 * Groups the colours for highlights and for foreground and background states across cost
 * estimates, cost schedules, resources, project summaries and messages, spread allocation, cells,
 * rate-only states and calculation sheets. Each colour is sent as a SerializableColor. No property
 * has an initializer, so each reference stays null until assigned. A SerializableColor with IsNull
 * set is a separate way to carry an explicitly absent colour. Protobuf field numbers run from 1 to
 * 47 in declaration order, so new colours take 48 onwards, and existing numbers must not be reused
 * or renumbered.
 */
using ProtoBuf;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Formatting
{
    [ProtoContract]
    [DataContract]
    public class FormattingDto
    {
        /// <summary>
        /// protobuf-net writes nothing for a null reference, so the receiver gets null here rather
        /// than an instance with IsNull set.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public SerializableColor ParentHighlight { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public SerializableColor ChildHighlight { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public SerializableColor SumHighlight { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public SerializableColor CostEstimateFormulaHighlight { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public SerializableColor CostEstimateDefineHighlight { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public SerializableColor CostEstimateSummationHighlight { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public SerializableColor CostScheduleFormulaHighlight { get; set; }

        /// <summary>
        /// Converting a null property to Color? gives null. Converting it to a non-nullable Color
        /// dereferences it and throws, so the nullable conversion is the one to use when a colour
        /// may be unset.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public SerializableColor CostScheduleStateUnfinishedForeground { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public SerializableColor CostScheduleStateCheckForeground { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public SerializableColor CostScheduleStateFinishedForeground { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public SerializableColor CostScheduleStateIsQuotedForeground { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public SerializableColor CostScheduleProvisionalItemForeground { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public SerializableColor CostScheduleStandardItemForeground { get; set; }

        /// <summary>
        /// Resource type foregrounds at fields 14 to 19 give one colour each to labour, material,
        /// plant, subcontract, other and group.
        /// </summary>
        [ProtoMember(14)]
        [DataMember]
        public SerializableColor CostEstimateLabourResourceTypeForeground { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public SerializableColor CostEstimateMaterialResourceTypeForeground { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public SerializableColor CostEstimatePlantResourceTypeForeground { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public SerializableColor CostEstimateSubcontractResourceTypeForeground { get; set; }

        [ProtoMember(18)]
        [DataMember]
        public SerializableColor CostEstimateOtherResourceTypeForeground { get; set; }

        [ProtoMember(19)]
        [DataMember]
        public SerializableColor CostEstimateGroupResourceTypeForeground { get; set; }

        /// <summary>
        /// Resource states (fields 20 to 25) and cost schedule states (fields 8 to 11) have
        /// foreground colours only; this contract has no background members for them.
        /// </summary>
        [ProtoMember(20)]
        [DataMember]
        public SerializableColor ResourceStatePluggedForeground { get; set; }

        [ProtoMember(21)]
        [DataMember]
        public SerializableColor ResourceStateUnpluggedForeground { get; set; }

        [ProtoMember(22)]
        [DataMember]
        public SerializableColor ResourceStateConfirmedForeground { get; set; }

        [ProtoMember(23)]
        [DataMember]
        public SerializableColor ResourceStateUnfinishedForeground { get; set; }

        [ProtoMember(24)]
        [DataMember]
        public SerializableColor ResourceStateCheckForeground { get; set; }

        [ProtoMember(25)]
        [DataMember]
        public SerializableColor ResourceStateFinishedForeground { get; set; }

        [ProtoMember(26)]
        [DataMember]
        public SerializableColor ProjectSummaryPositiveValueForeground { get; set; }

        [ProtoMember(27)]
        [DataMember]
        public SerializableColor ProjectSummaryNegativeValueForeground { get; set; }

        [ProtoMember(28)]
        [DataMember]
        public SerializableColor FocusedBySelectedFormulaForeground { get; set; }

        /// <summary>
        /// Fields 29 to 32 separate above-hundred, exactly-hundred, positive and negative
        /// percentages; this class stores the colours but does not choose between them.
        /// </summary>
        [ProtoMember(29)]
        [DataMember]
        public SerializableColor SpreadAllocationPercentageAboveHundredForeground {get; set; }

        [ProtoMember(30)]
        [DataMember]
        public SerializableColor SpreadAllocationPercentageHundredForeground {get; set; }

        [ProtoMember(31)]
        [DataMember]
        public SerializableColor SpreadAllocationPercentagePositiveForeground {get; set; }

        [ProtoMember(32)]
        [DataMember]
        public SerializableColor SpreadAllocationPercentageNegativeForeground {get; set; }

        [ProtoMember(33)]
        [DataMember]
        public SerializableColor ProjectMessagesPositiveValueForeground { get; set; }

        [ProtoMember(34)]
        [DataMember]
        public SerializableColor ProjectMessagesNegativeValueForeground { get; set; }

        /// <summary>
        /// Cell colours come as background and foreground pairs: bad at fields 35 and 36, good at
        /// fields 37 and 38.
        /// </summary>
        [ProtoMember(35)]
        [DataMember]
        public SerializableColor CellBadBackground { get; set; }

        [ProtoMember(36)]
        [DataMember]
        public SerializableColor CellBadForeground { get; set; }

        [ProtoMember(37)]
        [DataMember]
        public SerializableColor CellGoodBackground { get; set; }

        [ProtoMember(38)]
        [DataMember]
        public SerializableColor CellGoodForeground { get; set; }

        [ProtoMember(39)]
        [DataMember]
        public SerializableColor CheckRateOnlyForeground { get; set; }

        [ProtoMember(40)]
        [DataMember]
        public SerializableColor FinishedRateOnlyForeground { get; set; }

        [ProtoMember(41)]
        [DataMember]
        public SerializableColor UnfinishedRateOnlyForeground { get; set; }

        /// <summary>
        /// Fields 42 to 47 pair a formula highlight with a summation highlight for the take-off,
        /// metric calculation and resource calculation sheets.
        /// </summary>
        [ProtoMember(42)]
        [DataMember]
        public SerializableColor TakeOffFormulaHighlight { get; set; }

        [ProtoMember(43)]
        [DataMember]
        public SerializableColor TakeOffSummationHighlight { get; set; }

        [ProtoMember(44)]
        [DataMember]
        public SerializableColor MetricCalculationFormulaHighlight { get; set; }

        [ProtoMember(45)]
        [DataMember]
        public SerializableColor MetricCalculationSummationHighlight { get; set; }

        [ProtoMember(46)]
        [DataMember]
        public SerializableColor ResourceCalculationFormulaHighlight { get; set; }

        [ProtoMember(47)]
        [DataMember]
        public SerializableColor ResourceCalculationSummationHighlight { get; set; }
    }
}
