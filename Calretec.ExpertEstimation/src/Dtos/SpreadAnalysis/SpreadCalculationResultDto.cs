using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadAnalysis
{
    /// <summary>
    /// Result of Estimate and purchase costs
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SpreadCalculationResultDto
    {

        #region properties

        /// <summary>
        /// There is one result per direct cost schedule item. The list defaults to empty, not null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<SpreadCalculationItemResultDto> DirectCostScheduleItems { get; set; } = new List<SpreadCalculationItemResultDto>();

        /// <summary>
        /// Determines whether [has spread calculation been performed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has spread calculation been performed]; otherwise, <c>false</c>.
        /// </value>
        [ProtoMember(2)]
        [DataMember]
        public bool HasSpreadCalculationBeenPerformed { get; set; }

        /// <summary>
        /// Number (Total) of unfinished direct cost schedule items
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public int UnfinishedDirectCostScheduleItemCount { get; set; }

        /// <summary>
        /// Number (Total) of unfinished overhead cost schedule items
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public int UnfinishedOverheadCostScheduleItemCount { get; set; }

        /// <summary>
        /// Number (Total) of unfinished group resources
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public int UnfinishedGroupResourceCount { get; set; }

        /// <summary>
        /// date of last calculation 
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public DateTimeOffset? DateLastCalculated { get; set; }

        /// <summary>
        /// total of estimated costs excudling resources and group resources
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public decimal EstimatedTotal { get; set; }

        /// <summary>
        /// total of estimated costs for all items that receiveOverhead flag (excluding hidden items)
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public decimal EstimatedTotalExcludingHidden { get; set; }

        /// <summary>
        /// the total of sell prices (based on estimted or purchase costs, but excluding resources and group resources)
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public decimal? SellTotal { get; set; }

        /// <summary>
        /// absorption of hidden items in relation to the total estimated
        /// </summary>
        [ProtoMember(10)]
        [DataMember]
        public decimal? HiddenItemSpread { get; set; }

        /// <summary>
        /// absorption of overheads related to the estimated total
        /// </summary>
        [ProtoMember(11)]
        [DataMember]
        public decimal? OverheadSpread { get; set; }

        /// <summary>
        /// absorption of risks and opportunities related to the estimated total
        /// </summary>
        [ProtoMember(12)]
        [DataMember]
        public decimal? RiskAndOpportunitySpread { get; set; }

        /// <summary>
        /// absorption of pre margin adjustments related to the estimated total
        /// </summary>
        [ProtoMember(13)]
        [DataMember]
        public decimal? PreMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// absorption of margins related to the estimated total
        /// </summary>
        [ProtoMember(14)]
        [DataMember]
        public decimal? MarginSpread { get; set; }

        /// <summary>
        /// absorption of post margin adjustments related to the estimated total
        /// </summary>
        [ProtoMember(15)]
        [DataMember]
        public decimal? PostMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// the spread markup ach, EffectiveMarkup = ((SellTotalIncludingTax - EstimatedRateTotal) / SellTotalIncludingTax) * 100
        /// </summary>
        [ProtoMember(16)]
        [DataMember]
        public decimal? EffectiveMarkup { get; set; }

        /// <summary>
        /// the spread sellTotal including taxes if there are taxes
        /// </summary>
        [ProtoMember(17)]
        [DataMember]
        public decimal? SellTotalIncludingTax { get;  set; }

        /// <summary>
        /// This is the tax added on top of SellTotal. It is nullable, so null means no tax figure
        /// was produced, which is distinct from a tax of zero.
        /// </summary>
        [ProtoMember(18)]
        [DataMember]
        public decimal? TaxAmount { get;  set; }

        #endregion

    }

}
