/*
 * Converts a direct cost schedule item's spread result to and from a form protobuf-net can
 * serialize. One implicit operator builds this surrogate from the domain result, its numbered
 * members carry the data, and the reverse operator rebuilds the domain result after
 * deserialization. Both operators pass the scalar amounts straight across, route each spread pool
 * through a conversion for that pool type, and rebuild the two nested quantity maps one level at a
 * time.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// The numbers in the ProtoMember attributes identify each field in serialized data, not the
    /// property names or order. Changing or reusing a number stops data written earlier from
    /// reading back into the same property.
    /// </summary>
    [ProtoContract]
    public class DirectCostScheduleItemSpreadResultSurrogate
    {
        /// <summary>
        /// Both quantity maps start empty. A surrogate made by this constructor, which protobuf-net
        /// calls by default when deserializing, therefore holds empty maps rather than null when
        /// the data carried no entries.
        /// </summary>
        public DirectCostScheduleItemSpreadResultSurrogate()
        {
            UnitQuantitiesFromSpreadPerResourceType = new Dictionary<ResourceType, Dictionary<string, decimal>>();
            CarbonFactorQuantitiesFromSpreadPerResourceType = new Dictionary<ResourceType, Dictionary<Guid, decimal>>();
        }

        /// <summary>
        /// The two quantity maps are assigned as given, so the surrogate refers to the same map
        /// objects the caller passed in.
        /// </summary>
        public DirectCostScheduleItemSpreadResultSurrogate(
            bool isSummation,
            decimal? sellRate,
            decimal? sellTotal,
            decimal? effectiveMarkup,
            decimal? taxAmount,
            decimal? sellRateIncludingTax,
            decimal? sellTotalIncludingTax,
            SpreadPoolResultSurrogate hiddenItemSpread,
            SpreadPoolResultSurrogate overheadSpread,
            SpreadPoolResultSurrogate riskAndOpportunitySpread,
            MarginSpreadPoolResultSurrogate marginSpread,
            SpreadPoolResultSurrogate preMarginAdjustmentSpread,
            SpreadPoolResultSurrogate postMarginAdjustmentSpread,
            Dictionary<ResourceType, Dictionary<string, decimal>> unitQuantitiesFromSpreadPerResourceType,
            Dictionary<ResourceType, Dictionary<Guid, decimal>> carbonFactorQuantitiesFromSpreadPerResourceType,
            decimal? cvPercentage)
        {
            IsSummation = isSummation;
            SellRate = sellRate;
            SellTotal = sellTotal;
            EffectiveMarkup = effectiveMarkup;
            TaxAmount = taxAmount;
            SellRateIncludingTax = sellRateIncludingTax;
            SellTotalIncludingTax = sellTotalIncludingTax;
            HiddenItemSpread = hiddenItemSpread;
            OverheadSpread = overheadSpread;
            RiskAndOpportunitySpread = riskAndOpportunitySpread;
            MarginSpread = marginSpread;
            PreMarginAdjustmentSpread = preMarginAdjustmentSpread;
            PostMarginAdjustmentSpread = postMarginAdjustmentSpread;
            UnitQuantitiesFromSpreadPerResourceType = unitQuantitiesFromSpreadPerResourceType;
            CarbonFactorQuantitiesFromSpreadPerResourceType = carbonFactorQuantitiesFromSpreadPerResourceType;
            CvPercentage = cvPercentage;
        }

        [ProtoMember(1)]
        public bool IsSummation { get; set; }

        [ProtoMember(2)]
        public decimal? SellRate { get; set; }

        [ProtoMember(3)]
        public decimal? SellTotal { get; set; }

        [ProtoMember(4)]
        public decimal? EffectiveMarkup { get; set; }

        [ProtoMember(5)]
        public decimal? TaxAmount { get; set; }

        [ProtoMember(6)]
        public decimal? SellRateIncludingTax { get; set; }

        [ProtoMember(7)]
        public decimal? SellTotalIncludingTax { get; set; }

        [ProtoMember(8)]
        public SpreadPoolResultSurrogate HiddenItemSpread { get; set; }

        [ProtoMember(9)]
        public SpreadPoolResultSurrogate OverheadSpread { get; set; }

        [ProtoMember(10)]
        public SpreadPoolResultSurrogate RiskAndOpportunitySpread { get; set; }

        /// <summary>
        /// The margin adjustment pools take numbers 11 and 13, with the margin pool at 12 between
        /// them. This differs from the constructor's parameter order, but only these numbers matter
        /// in the serialized data.
        /// </summary>
        [ProtoMember(11)]
        public SpreadPoolResultSurrogate PreMarginAdjustmentSpread { get; set; }
        
        [ProtoMember(12)]
        public MarginSpreadPoolResultSurrogate MarginSpread { get; set; }
        
        [ProtoMember(13)]
        public SpreadPoolResultSurrogate PostMarginAdjustmentSpread { get; set; }

        [ProtoMember(14)]
        public Dictionary<ResourceType, Dictionary<string, decimal>> UnitQuantitiesFromSpreadPerResourceType { get; set; }
        
        [ProtoMember(15)]
        public decimal? CvPercentage { get; set; }
        
        /// <summary>
        /// Has the same shape as the unit quantity map except that the inner keys are Guids. It is
        /// numbered 16, after CvPercentage at 15.
        /// </summary>
        [ProtoMember(16)]
        public Dictionary<ResourceType, Dictionary<Guid, decimal>> CarbonFactorQuantitiesFromSpreadPerResourceType { get; set; }

        public static implicit operator DirectCostScheduleItemSpreadResultSurrogate(DirectCostScheduleItemSpreadResult value)
        {
            // A null domain result converts to a null surrogate, so a missing result stays
            // missing.
            if (value == null) return null;

            // Each outer entry's inner map is rebuilt through ToDictionaryWithCapacity with
            // pass-through key and value selectors. This yields the concrete Dictionary types the
            // surrogate's properties declare.
            var unitQuantitiesFromSpreadPerResourceType = value.UnitQuantitiesFromSpreadPerResourceType
                .ToDictionaryWithCapacity(i => i.Key, i => i.Value.ToDictionaryWithCapacity(j => j.Key, j => j.Value));

            var carbonFactorQuantitiesFromSpreadPerResourceType = value.CarbonFactorQuantitiesFromSpreadPerResourceType
                .ToDictionaryWithCapacity(i => i.Key, i => i.Value.ToDictionaryWithCapacity(j => j.Key, j => j.Value));

            // Each pool is cast to its domain type and then passed where a pool surrogate is
            // expected. This relies on an implicit conversion from each pool type into its
            // surrogate, and the margin pool uses the margin-specific pair.
            return new DirectCostScheduleItemSpreadResultSurrogate(
                value.IsSummation,
                value.SellRate,
                value.SellTotal,
                value.EffectiveMarkup,
                value.TaxAmount,
                value.SellRateIncludingTax,
                value.SellTotalIncludingTax,

                (SpreadPoolResult)value.HiddenItemSpread,
                (SpreadPoolResult)value.OverheadSpread,
                (SpreadPoolResult)value.RiskAndOpportunitySpread,
                (MarginSpreadPoolResult)value.MarginSpread,
                (SpreadPoolResult)value.PreMarginAdjustmentSpread,
                (SpreadPoolResult)value.PostMarginAdjustmentSpread,

                unitQuantitiesFromSpreadPerResourceType,
                carbonFactorQuantitiesFromSpreadPerResourceType,
                value.CvPercentage);
        }

        public static implicit operator DirectCostScheduleItemSpreadResult(DirectCostScheduleItemSpreadResultSurrogate value)
        {
            if (value == null) return null;

            // The inner cast is needed because generic type arguments are invariant, so a
            // Dictionary of Dictionary cannot be assigned to an IDictionary of IDictionary. An
            // entry that maps some resource type to a null inner map comes out mapped to an empty
            // map instead.
            IDictionary<ResourceType, IDictionary<string, decimal>> unitQuantitiesFromSpreadPerResourceType = value
                .UnitQuantitiesFromSpreadPerResourceType.ToDictionaryWithCapacity(i => i.Key, i => (IDictionary<string, decimal>)(i.Value?.ToDictionaryWithCapacity(j => j.Key, j => j.Value)
                    ?? new Dictionary<string, decimal>()));

            // The carbon factor map is rebuilt the same way, with an empty Guid-keyed map in place
            // of any null inner map.
            IDictionary<ResourceType, IDictionary<Guid, decimal>> carbonFactorQuantitiesFromSpreadPerResourceType = value
                .CarbonFactorQuantitiesFromSpreadPerResourceType.ToDictionaryWithCapacity(i => i.Key, i => (IDictionary<Guid, decimal>)(i.Value?.ToDictionaryWithCapacity(j => j.Key, j => j.Value)
                    ?? new Dictionary<Guid, decimal>()));

            // Pool surrogates are cast back to their domain types here, the reverse of the
            // conversions used when the surrogate was built.
            return new DirectCostScheduleItemSpreadResult(
                value.IsSummation,
                value.SellRate,
                value.SellTotal,
                value.EffectiveMarkup,
                value.TaxAmount,
                value.SellRateIncludingTax,
                value.SellTotalIncludingTax,

                (SpreadPoolResult)value.HiddenItemSpread,
                (SpreadPoolResult)value.OverheadSpread,
                (SpreadPoolResult)value.RiskAndOpportunitySpread,
                (MarginSpreadPoolResult)value.MarginSpread,
                (SpreadPoolResult)value.PreMarginAdjustmentSpread,
                (SpreadPoolResult)value.PostMarginAdjustmentSpread,

                unitQuantitiesFromSpreadPerResourceType,
                carbonFactorQuantitiesFromSpreadPerResourceType,
                value.CvPercentage);
        }
    }
}
