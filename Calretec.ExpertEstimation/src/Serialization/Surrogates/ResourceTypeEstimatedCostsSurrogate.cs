/*
 * Mirrors a ResourceTypeEstimatedCosts as a protobuf-net contract: a resource type, four nullable
 * totals and eight Guid-keyed maps of nullable decimals, each under a fixed field tag. The two
 * implicit operators convert in each direction, passing every value through a constructor with the
 * same argument order, and they map null to null. The parameterless constructor gives a starting
 * object whose maps are empty rather than null.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    /// <summary>
    /// Tag numbers, not property names or declaration order, identify each value in the encoded
    /// data, so changing or reusing a number makes previously written data land in the wrong
    /// property or be skipped.
    /// </summary>
    [ProtoContract]
    public class ResourceTypeEstimatedCostsSurrogate
    {
        [ProtoMember(1)]
        public ResourceType ResourceType { get; set; }

        [ProtoMember(2)]
        public Dictionary<Guid, decimal?> ResourceFolderDirectTotalsWithoutSellRates { get; set; }

        [ProtoMember(3)]
        public Dictionary<Guid, decimal?> ResourceFolderDirectTotalsWithSellRates { get; set; }

        [ProtoMember(4)]
        public Dictionary<Guid, decimal?> ResourceFolderOverheadTotalsWithoutSellRates { get; set; }

        [ProtoMember(5)]
        public Dictionary<Guid, decimal?> ResourceFolderOverheadTotalsWithSellRates { get; set; }

        /// <summary>
        /// Tags 6 to 9 hold the four single totals, while tags 10 to 13 repeat the pattern of tags
        /// 2 to 5 for the per-folder escalation amounts.
        /// </summary>
        [ProtoMember(6)]
        public decimal? DirectEscalationTotal { get; set; }

        [ProtoMember(7)]
        public decimal? OverheadEscalationTotal { get; set; }

        [ProtoMember(8)]
        public decimal? RiskAndOpportunitiesTotal { get; set; }

        [ProtoMember(9)]
        public decimal? PremarginAdjustmentsTotal { get; set; }

        [ProtoMember(10)]
        public Dictionary<Guid, decimal?> ResourceFolderDirectEscalationTotalsWithoutSellRates { get; set; }

        [ProtoMember(11)]
        public Dictionary<Guid, decimal?> ResourceFolderDirectEscalationTotalsWithSellRates { get; set; }

        [ProtoMember(12)]
        public Dictionary<Guid, decimal?> ResourceFolderOverheadEscalationTotalsWithoutSellRates { get; set; }

        [ProtoMember(13)]
        public Dictionary<Guid, decimal?> ResourceFolderOverheadEscalationTotalsWithSellRates { get; set; }

        /// <summary>
        /// Starts every map empty, so when an instance is created through this constructor before
        /// its fields are read, a message with no entries for a map leaves that map empty rather
        /// than null.
        /// </summary>
        public ResourceTypeEstimatedCostsSurrogate()
        {
            ResourceFolderDirectTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderDirectTotalsWithSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderOverheadTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderOverheadTotalsWithSellRates = new Dictionary<Guid, decimal?>();

            ResourceFolderDirectEscalationTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderDirectEscalationTotalsWithSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderOverheadEscalationTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderOverheadEscalationTotalsWithSellRates = new Dictionary<Guid, decimal?>();
        }

        /// <summary>
        /// Takes the premargin total second, ahead of the escalation and risk totals, which differs
        /// from the tag order, so callers must follow this parameter order. The dictionaries are
        /// stored as passed and not copied, so the surrogate and its caller share them, and a null
        /// argument leaves that property null.
        /// </summary>
        public ResourceTypeEstimatedCostsSurrogate(ResourceType resourceType, decimal? premarginAdjustmentTotal, decimal? directEscalationTotal, decimal? overheadEscalationTotal, decimal? riskAndOpportunitiesTotal,
            Dictionary<Guid, decimal?> resourceFolderDirectTotalsWithoutSellRates, Dictionary<Guid, decimal?> resourceFolderDirectTotalsWithSellRates, Dictionary<Guid, decimal?> resourceFolderOverheadTotalsWithoutSellRates, Dictionary<Guid, decimal?> resourceFolderOverheadTotalsWithSellRates, Dictionary<Guid, decimal?> resourceFolderDirectEscalationTotalsWithoutSellRates, Dictionary<Guid, decimal?> resourceFolderDirectEscalationTotalsWithSellRates, Dictionary<Guid, decimal?> resourceFolderOverheadEscalationTotalsWithoutSellRates, Dictionary<Guid, decimal?> resourceFolderOverheadEscalationTotalsWithSellRates)
        {
            this.ResourceType = resourceType;

            this.PremarginAdjustmentsTotal = premarginAdjustmentTotal;
            this.DirectEscalationTotal = directEscalationTotal;
            this.OverheadEscalationTotal = overheadEscalationTotal;
            this.RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            this.ResourceFolderDirectTotalsWithoutSellRates = resourceFolderDirectTotalsWithoutSellRates;
            this.ResourceFolderDirectTotalsWithSellRates = resourceFolderDirectTotalsWithSellRates;
            this.ResourceFolderOverheadTotalsWithoutSellRates = resourceFolderOverheadTotalsWithoutSellRates;
            this.ResourceFolderOverheadTotalsWithSellRates = resourceFolderOverheadTotalsWithSellRates;
            this.ResourceFolderDirectEscalationTotalsWithoutSellRates = resourceFolderDirectEscalationTotalsWithoutSellRates;
            this.ResourceFolderDirectEscalationTotalsWithSellRates = resourceFolderDirectEscalationTotalsWithSellRates;
            this.ResourceFolderOverheadEscalationTotalsWithoutSellRates = resourceFolderOverheadEscalationTotalsWithoutSellRates;
            this.ResourceFolderOverheadEscalationTotalsWithSellRates = resourceFolderOverheadEscalationTotalsWithSellRates;
        }

        public static implicit operator ResourceTypeEstimatedCostsSurrogate(ResourceTypeEstimatedCosts value)
        {
            // A null source yields a null surrogate instead of throwing.
            if (value != null)
            {
                // Each map goes through object before the cast so the conversion compiles whatever
                // the declared type of the source property is. If the runtime object is not a
                // Dictionary<Guid, decimal?>, the cast throws InvalidCastException, while a null
                // map passes through as null.
                return new ResourceTypeEstimatedCostsSurrogate(value.ResourceType, value.PremarginAdjustmentsTotal, value.DirectEscalationTotal, value.OverheadEscalationTotal, value.RiskAndOpportunitiesTotal,
                    (Dictionary<Guid, decimal?>)(object)value.ResourceFolderDirectTotalsWithoutSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderDirectTotalsWithSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderOverheadTotalsWithoutSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderOverheadTotalsWithSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderDirectEscalationTotalsWithoutSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderDirectEscalationTotalsWithSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderOverheadEscalationTotalsWithoutSellRates, (Dictionary<Guid, decimal?>)(object)value.ResourceFolderOverheadEscalationTotalsWithSellRates);
            }

            return null;
        }

        public static implicit operator ResourceTypeEstimatedCosts(ResourceTypeEstimatedCostsSurrogate value)
        {
            if (value != null)
            {
                // Passes the surrogate's dictionaries straight to the ResourceTypeEstimatedCosts
                // constructor in the same order the full constructor above expects, with the
                // premargin total second.
                return new ResourceTypeEstimatedCosts(value.ResourceType, value.PremarginAdjustmentsTotal, value.DirectEscalationTotal, value.OverheadEscalationTotal, value.RiskAndOpportunitiesTotal,
                     value.ResourceFolderDirectTotalsWithoutSellRates, value.ResourceFolderDirectTotalsWithSellRates, value.ResourceFolderOverheadTotalsWithoutSellRates, value.ResourceFolderOverheadTotalsWithSellRates, value.ResourceFolderDirectEscalationTotalsWithoutSellRates, value.ResourceFolderDirectEscalationTotalsWithSellRates, value.ResourceFolderOverheadEscalationTotalsWithoutSellRates, value.ResourceFolderOverheadEscalationTotalsWithSellRates);
            }

            // A null surrogate converts to a null ResourceTypeEstimatedCosts.
            return null;
        }
    }
}
