/*
 * Holds the computed sell figures and spread pool breakdowns for one direct cost schedule item, as
 * a mutable data carrier that protobuf-net serializes through a surrogate type. The two
 * constructors set it up differently. The parameterless one gives every spread pool and both
 * quantity dictionaries a fresh empty instance, so readers can fill or enumerate them without null
 * checks. The full constructor stores exactly the references it receives, nulls included, without
 * copying them. Every property is publicly settable, so any holder can replace values after
 * construction.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    /// <summary>
    /// Protobuf-net converts this type to and from the named surrogate instead of reading these
    /// properties, so only what the surrogate carries survives serialization.
    /// </summary>
    [ProtoContract(Surrogate = typeof(DirectCostScheduleItemSpreadResultSurrogate))]
    public class DirectCostScheduleItemSpreadResult : IDirectCostScheduleItemSpreadResult
    {
        /// <summary>
        /// The nullable decimals stay null and IsSummation stays false here. Only the pools and
        /// dictionaries get instances.
        /// </summary>
        public DirectCostScheduleItemSpreadResult()
        {
            HiddenItemSpread = new SpreadPoolResult();
            OverheadSpread = new SpreadPoolResult();
            RiskAndOpportunitySpread = new SpreadPoolResult();
            PreMarginAdjustmentSpread = new SpreadPoolResult();
            // The margin pool is the one pool built from the margin-specific result type. The
            // other five pools all share the plain pool result type.
            MarginSpread = new MarginSpreadPoolResult();
            PostMarginAdjustmentSpread = new SpreadPoolResult();
            // The unit quantity dictionary is keyed first by resource type and then by string
            // keys. The carbon factor dictionary below uses Guid keys at its inner level.
            UnitQuantitiesFromSpreadPerResourceType = new Dictionary<ResourceType, IDictionary<string, decimal>>();
            CarbonFactorQuantitiesFromSpreadPerResourceType = new Dictionary<ResourceType, IDictionary<Guid, decimal>>();
        }

        /// <summary>
        /// Arguments are assigned without null checks, so a null pool or dictionary stays null,
        /// unlike with the parameterless constructor. The dictionaries are the caller's own
        /// instances, so later changes the caller makes to them also show through this object.
        /// </summary>
        public DirectCostScheduleItemSpreadResult(bool isSummation,
                                                  decimal? sellRate,
                                                  decimal? sellTotal,
                                                  decimal? effectiveMarkup,
                                                  decimal? taxAmount,
                                                  decimal? sellRateIncludingTax,
                                                  decimal? sellTotalIncludingTax,
                                                  ISpreadPoolResult hiddenItemSpread,
                                                  ISpreadPoolResult overheadSpread,
                                                  ISpreadPoolResult riskAndOpportunitySpread,
                                                  IMarginSpreadPoolResult marginSpread,
                                                  ISpreadPoolResult preMarginAdjustmentSpread,
                                                  ISpreadPoolResult postMarginAdjustmentSpread,
                                                  IDictionary<ResourceType, IDictionary<string, decimal>> unitQuantitiesFromSpreadPerResourceType,
                                                  IDictionary<ResourceType, IDictionary<Guid, decimal>> carbonFactorQuantitiesFromSpreadPerResourceType,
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

        /// <summary>
        /// IsSummation is an ordinary stored flag. Nothing in this class reads it or derives other
        /// values from it.
        /// </summary>
        public bool IsSummation { get; set; }

        /// <summary>
        /// These seven nullable values are stored as given. None is computed from another here, so
        /// a tax-inclusive figure is not checked against its pre-tax figure and tax amount.
        /// </summary>
        public decimal? SellRate { get; set; }
        public decimal? SellTotal { get; set; }
        public decimal? EffectiveMarkup { get; set; }
        public decimal? TaxAmount { get; set; }
        public decimal? SellRateIncludingTax { get; set; }
        public decimal? SellTotalIncludingTax { get; set; }
        public decimal? CvPercentage { get; set; }

        public ISpreadPoolResult HiddenItemSpread { get; set; }
        public ISpreadPoolResult OverheadSpread { get; set; }
        public ISpreadPoolResult RiskAndOpportunitySpread { get; set; }
        public ISpreadPoolResult PreMarginAdjustmentSpread { get; set; }
        /// <summary>
        /// MarginSpread is the only pool typed with the margin-specific interface. Code that needs
        /// margin-only members can reach them here without casting.
        /// </summary>
        public IMarginSpreadPoolResult MarginSpread { get; set; }
        public ISpreadPoolResult PostMarginAdjustmentSpread { get; set; }

        public IDictionary<ResourceType, IDictionary<string, decimal>> UnitQuantitiesFromSpreadPerResourceType { get; set; }
        public IDictionary<ResourceType, IDictionary<Guid, decimal>> CarbonFactorQuantitiesFromSpreadPerResourceType { get; set; }
    }
}
