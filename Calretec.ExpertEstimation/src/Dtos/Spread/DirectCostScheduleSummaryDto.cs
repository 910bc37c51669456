using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Spread
{
    /// <summary>
    /// Schedule totals and counts; nullable spreads are absent until calculated, while the plain
    /// totals default to zero.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class DirectCostScheduleSummaryDto
    {
        /// <summary>
        /// A flag indicating if the spread values of the d-cost schedule header has been calculated or not.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool HasSpreadCalculationBeenPerformed { get; set; }

        /// <summary>
        /// The number of items on the d-cost schedule that are marked as 'unfinished'.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public int UnfinishedDirectCostScheduleItemCount { get; set; }

        /// <summary>
        /// The number of overhead cost schedule items on the d-cost schedule that are marked as 'unfinished'.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public int UnfinishedOverheadCostScheduleItemCount { get; set; }

        /// <summary>
        /// The number of group resources across the d-cost schedule that are marked as 'unfinished'.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public int UnfinishedGroupResourceCount { get; set; }

        /// <summary>
        /// The last time that the d-cost schedule spreads were calculated.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public DateTimeOffset? DateLastCalculated { get; set; }

        /// <summary>
        /// The estimated total of the d-cost schedule, excluding any escalation component.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal EstimatedTotal { get; set; }

        /// <summary>
        /// The estimated total of the d-cost schedule, including any escalation component.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public decimal EstimatedTotalInclEscalation { get; set; }

        /// <summary>
        /// The estimated total of the d-cost schedule, excluding any escalation component, and excluding any hidden items, or any items on hidden groups.
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public decimal EstimatedTotalExcludingHidden { get; set; }

        /// <summary>
        /// The total sell value of all the items of the d-cost schedule.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public decimal? SellTotal { get; set; }

        /// <summary>
        /// The total spread value of all the hidden items of the d-cost schedule.
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public decimal? HiddenItemSpread { get; set; }

        /// <summary>
        /// The total overhead spread value of the d-cost schedule.
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public decimal? OverheadSpread { get; set; }

        /// <summary>
        /// The total risk and opportunity spread value of the d-cost schedule.
        /// </summary>
        [DataMember]
        [ProtoMember(12)]
        public decimal? RiskAndOpportunitySpread { get; set; }

        /// <summary>
        /// The total spread value of the d-cost schedule before any initial margins or markups are applied in.
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public decimal? PreMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// The 'Margin' spread value of the d-cost schedule, if using 'Margin' as its sell setup method, else this value will be 0.00.
        /// </summary>
        [DataMember]
        [ProtoMember(14)]
        public decimal? MarginSpread { get; set; }

        /// <summary>
        /// The total spread of the d-cost schedule after all margins or markups have been applied in.
        /// </summary>
        [DataMember]
        [ProtoMember(15)]
        public decimal? PostMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// The effectively calculated group markup number after going through all the sell
        /// setup methods ('CostCentreRate', 'DiscountableTotal', 'Margin'), the item margins/markups, 
        /// and cost escalations of the d-cost schedule.
        /// </summary>
        [DataMember]
        [ProtoMember(16)]
        public decimal? EffectiveMarkup { get; set; }

        /// <summary>
        /// Sell value with tax; it travels separately from TaxAmount and is not derived from it
        /// here.
        /// </summary>
        [DataMember]
        [ProtoMember(17)]
        public decimal? SellTotalIncludingTax { get; set; }

        /// <summary>
        /// Null when no tax figure was supplied.
        /// </summary>
        [DataMember]
        [ProtoMember(18)]
        public decimal? TaxAmount { get; set; }

        /// <summary>
        /// Nullable like the other spread figures, so absent reads as null rather than zero.
        /// </summary>
        [DataMember]
        [ProtoMember(19)]
        public decimal? CvPercentage { get; set; }
    }
}
