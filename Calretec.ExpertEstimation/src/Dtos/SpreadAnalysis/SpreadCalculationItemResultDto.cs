using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadAnalysis
{
    /// <summary>
    /// Result for a cost schedule item
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SpreadCalculationItemResultDto : IIdentifiable
    {
        #region public properties

        /// <summary>
        /// This is the identifier of the cost schedule item that the result belongs to.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// LineNumber of cost schedule item
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public int LineNumber { get; set; }

        /// <summary>
        /// ItemNummber of cost schedule item
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public string ItemNumber { get; set; }

        /// <summary>
        /// Description of cost schedule item
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Formula of cost schedule item
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public string Formula { get; set; }

        /// <summary>
        /// Quantity of cost schedule item
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Unit of cost schedule item
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// UnitRate of cost schedule item result
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public decimal? EstimatedRate { get;  set; }

        /// <summary>
        /// Total of cost schedule item result
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public decimal? EstimatedTotal { get; set; }

        /// <summary>
        /// ItemState of cost schedule item
        /// </summary>
        [ProtoMember(10)]
        [DataMember]
        public CostScheduleItemState ItemState { get;  set; }

        /// <summary>
        /// Mode of cost schedule item
        /// </summary>
        [ProtoMember(11)]
        [DataMember]
        public CostScheduleItemMode Mode { get;  set; }

        /// <summary>
        /// NominationType of cost schedule item
        /// </summary>
        [ProtoMember(12)]
        [DataMember]
        public NominationType NominationType { get; set; }

        /// <summary>
        /// NominationValue of cost schedule item
        /// </summary>
        [ProtoMember(13)]
        [DataMember]
        public decimal NominationValue { get; set; }

        /// <summary>
        /// The manual LockedSellRate of the Item.
        /// </summary>
        [ProtoMember(14)]
        [DataMember]
        public decimal? LockedSellRate { get; set; }

        /// <summary>
        /// The SellRate excluding potential Sell Tax of cost schedule item
        /// </summary>
        [ProtoMember(15)]
        [DataMember]
        public decimal? SellRate { get; set; }

        /// <summary>
        /// The SellTotal excluding potential Sell Tax of the cost schedule item
        /// </summary>
        [ProtoMember(16)]
        [DataMember]
        public decimal? SellTotal { get; set; }

        /// <summary>
        /// The SellRate including potential Sell Tax of cost schedule item
        /// </summary>
        [ProtoMember(17)]
        [DataMember]
        public decimal? SellRateIncludingTax { get; set; }

        /// <summary>
        /// The SellTotal including potential Sell Tax of the cost schedule item
        /// </summary>
        [ProtoMember(18)]
        [DataMember]
        public decimal? SellTotalIncludingTax { get; set; }

        /// <summary>
        /// The TaxAmount added to the SellRate if there is a PostSellTax for the item
        /// </summary>
        [ProtoMember(19)]
        [DataMember]
        public decimal? TaxAmount { get; set; }

        /// <summary>
        /// The absorption of hidden items in the cost schedule item
        /// </summary>
        [ProtoMember(20)]
        [DataMember]
        public Dictionary<ResourceType, decimal> HiddenItemSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The spread of overhead on the cost schedule item.
        /// </summary>
        [ProtoMember(21)]
        [DataMember]
        public IDictionary<ResourceType, decimal> OverheadSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The spread of risks and opportunities on the cost schedule item.
        /// </summary>
        [ProtoMember(22)]
        [DataMember]
        public IDictionary<ResourceType, decimal> RiskAndOpportunitySpread { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The spread of pre margin adjustment on the cost schedule item.
        /// </summary>
        [ProtoMember(39)]
        [DataMember]
        public IDictionary<ResourceType, decimal> PreMarginAdjustmentSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The spread of group margin on the cost schedule item.
        /// </summary>
        [ProtoMember(23)]
        [DataMember]
        public IDictionary<ResourceType, decimal> MarginSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The spread of post margin adjustment on the cost schedule item.
        /// </summary>
        [ProtoMember(24)]
        [DataMember]
        public IDictionary<ResourceType, decimal> PostMarginAdjustmentSpread { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// For the whole result, the effective markup is documented as ((SellTotalIncludingTax -
        /// EstimatedRateTotal) / SellTotalIncludingTax) * 100. For example, a sell of 125 on a cost
        /// of 100 gives 20.
        /// </summary>
        [ProtoMember(25)]
        [DataMember]
        public decimal? EffectiveMarkup { get; set; }

        /// <summary>
        /// Tells whether the item is a hidden item (i.e. item type = hidden or a nested schedule item of that)
        /// </summary>
        [ProtoMember(26)]
        [DataMember]
        public bool IsHiddenScheduleItem { get; set; }

        /// <summary>
        /// Tells whether the item receives overhead spread
        /// </summary>
        [ProtoMember(27)]
        [DataMember]
        public bool ReceivesOverhead { get; set; }

        /// <summary>
        /// Tells whether the item receives margin spread 
        /// </summary>
        [ProtoMember(28)]
        [DataMember]
        public bool ReceivesMargin { get; set; }

        /// <summary>
        /// Tells whether the item receives pre margin adjustment spread
        /// </summary>
        [ProtoMember(29)]
        [DataMember]
        public bool ReceivesPreAdjustment { get; set; }

        /// <summary>
        /// Tells whether the item receives post margin adjustment spread
        /// </summary>
        [ProtoMember(30)]
        [DataMember]
        public bool ReceivesPostAdjustment { get; set; }


        /// <summary>
        /// Tells whether the item receives hidden spread 
        /// </summary>
        [ProtoMember(31)]
        [DataMember]
        public bool ReceivesHidden { get; set; }

        /// <summary>
        /// Tells whether the item receives risk and opportunity spread 
        /// </summary>
        [ProtoMember(32)]
        [DataMember]
        public bool ReceivesRiskAndOpportunities { get; set; }

        /// <summary>
        /// This text goes with an item whose sell value is zero, and it is null when none is set.
        /// </summary>
        [ProtoMember(33)]
        [DataMember]
        public string ZeroSellText { get; set; }

        /// <summary>
        /// These are quantities per unit name, keyed by string. The key is compared with the
        /// default ordinal comparer, so "m" and "M" are separate entries.
        /// </summary>
        [ProtoMember(34)]
        [DataMember]
        public IDictionary<string, decimal> ItemUnitQuantities { get; set; } = new Dictionary<string, decimal>();

        /// <summary>
        /// These are the unit quantities the item gets through spread, kept apart from its own
        /// quantities in ItemUnitQuantities.
        /// </summary>
        [ProtoMember(35)]
        [DataMember]
        public IDictionary<string, decimal> ItemUnitQuantitiesFromSpread { get; set; } = new Dictionary<string, decimal>();

        /// <summary>
        /// This is nullable, so a missing value stays distinct from zero.
        /// </summary>
        [ProtoMember(36)]
        [DataMember]
        public decimal? CvPercentage { get; set; }

        /// <summary>
        /// These are carbon factor quantities keyed by carbon factor id, for the item itself.
        /// </summary>
        [ProtoMember(37)]
        [DataMember]
        public IDictionary<Guid, decimal> ItemCarbonFactorQuantities { get; set; } = new Dictionary<Guid, decimal>();

        /// <summary>
        /// These are the carbon factor quantities the item gets through spread, kept apart from its
        /// own quantities.
        /// </summary>
        [ProtoMember(38)]
        [DataMember]
        public IDictionary<Guid, decimal> ItemCarbonFactorQuantitiesFromSpread { get; set; } = new Dictionary<Guid, decimal>();

        #endregion

    }
}
