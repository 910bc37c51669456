/*
 * Carries a resource type's margin calculation result through protobuf-net serialization in place
 * of ResourceTypeMarginCalculationResult. One implicit operator copies a result's margins,
 * per-folder totals and per-item margins into the numbered protobuf members. The other builds a
 * new result from a deserialized surrogate. Project margin results are turned into the concrete
 * ProjectMarginCalculationResult on the way in, and per-item margins pass through
 * SpecificMarginCalculationResult in both directions. Null converts to null both ways.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates {
    /// <summary>
    /// The ProtoMember numbers identify each value in the serialized bytes. Renumbering or reusing
    /// one makes stored data land in the wrong property or be skipped, so new members need numbers
    /// not used before.
    /// </summary>
    [ProtoContract]
    public sealed class ResourceTypeMarginCalculationResultSurrogate {
        [ProtoMember(1)]
        public ResourceType Type { get; set; }

        [ProtoMember(2)]
        public decimal FixedMargin { get; set; }

        [ProtoMember(3)]
        public decimal ProvisionalSumsMargin { get; set; }

        [ProtoMember(4)]
        public decimal RiskAndOpportunitiesMargin { get; set; }

        [ProtoMember(5)]
        public decimal PremarginAdjustmentsMargin { get; set; }

        [ProtoMember(6)]
        public decimal PostmarginAdjustment { get; set; }

        [ProtoMember(7)]
        public Dictionary<Guid, decimal?> ResourceFolderDirectMarginTotalsWithoutSellRates { get; set; }

        [ProtoMember(8)]
        public Dictionary<Guid, decimal?> ResourceFolderDirectEscalationMarginTotalsWithoutSellRates { get; set; }

        [ProtoMember(9)]
        public decimal? DirectMarginTotalWithSellRates { get; set; }

        /// <summary>
        /// Per-item margins are held as surrogate values, and both implicit operators convert each
        /// entry between this surrogate and SpecificMarginCalculationResult.
        /// </summary>
        [ProtoMember(10)]
        public Dictionary<Guid, SpecificMarginCalculationResultSurrogate> DirectItemsOverrideMargin { get; set; }

        [ProtoMember(11)]
        public Dictionary<Guid, SpecificMarginCalculationResultSurrogate> DirectItemsExtraMargin { get; set; }

        [ProtoMember(12)]
        public Dictionary<Guid, decimal?> ResourceFolderOverheadMarginTotalsWithoutSellRates { get; set; }

        [ProtoMember(13)]
        public Dictionary<Guid, decimal?> ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates { get; set; }

        [ProtoMember(14)]
        public decimal? OverheadMarginTotalWithSellRates { get; set; }

        [ProtoMember(15)]
        public Dictionary<Guid, SpecificMarginCalculationResultSurrogate> OverheadItemsOverrideMargin { get; set; }

        [ProtoMember(16)]
        public Dictionary<Guid, SpecificMarginCalculationResultSurrogate> OverheadItemsExtraMargin { get; set; }

        /// <summary>
        /// Starts as an empty array rather than null. A surrogate made by the parameterless
        /// constructor with no entries for this member read in still gives the back-conversion a
        /// sequence it can call Cast on.
        /// </summary>
        [ProtoMember(17)]
        public ProjectMarginCalculationResult[] MarginCalculationResults { get; set; } = Array.Empty<ProjectMarginCalculationResult>();

        /// <summary>
        /// Used when there is no result to copy from, as during deserialization. Creating every
        /// dictionary here means a map with no entries in the input reads back as an empty
        /// dictionary rather than null. The conversion to ResourceTypeMarginCalculationResult
        /// relies on this, because it enumerates each map.
        /// </summary>
        public ResourceTypeMarginCalculationResultSurrogate() {
            ResourceFolderDirectMarginTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderDirectEscalationMarginTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            DirectItemsOverrideMargin = new Dictionary<Guid, SpecificMarginCalculationResultSurrogate>();
            DirectItemsExtraMargin = new Dictionary<Guid, SpecificMarginCalculationResultSurrogate>();

            ResourceFolderOverheadMarginTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            OverheadItemsOverrideMargin = new Dictionary<Guid, SpecificMarginCalculationResultSurrogate>();
            OverheadItemsExtraMargin = new Dictionary<Guid, SpecificMarginCalculationResultSurrogate>();
        }

        /// <summary>
        /// Assigns every dictionary argument by reference without copying, so later changes to a
        /// passed dictionary show in the surrogate. The margin results come seventh here, unlike
        /// the member numbering, matching the argument order of the
        /// ResourceTypeMarginCalculationResult construction below. Many neighbouring parameters
        /// share a type, so swapped arguments still compile.
        /// </summary>
        public ResourceTypeMarginCalculationResultSurrogate(ResourceType resourceType,
            decimal fixedMargin,
            decimal provisionalSumsMargin,
            decimal riskAndOpportunitiesMargin,
            decimal premarginAdjustmentsMargin,
            decimal postMarginAdjustment,
            ICollection<IProjectMarginCalculationResult> marginCalculationResults,
            Dictionary<Guid, decimal?> resourceFolderDirectMarginTotalsWithoutSellRates,
            Dictionary<Guid, decimal?> resourceFolderDirectEscalationMarginTotalsWithoutSellRates,
            decimal? directMarginTotalWithSellRates,
            Dictionary<Guid, SpecificMarginCalculationResultSurrogate> directItemsOverrideMargin,
            Dictionary<Guid, SpecificMarginCalculationResultSurrogate> directItemsExtraMargin,
            Dictionary<Guid, decimal?> resourceFolderOverheadMarginTotalsWithoutSellRates,
            Dictionary<Guid, decimal?> resourceFolderOverheadEscalationMarginTotalsWithoutSellRates,
            decimal? overheadMarginTotalWithSellRates,
            Dictionary<Guid, SpecificMarginCalculationResultSurrogate> overheadItemsOverrideMargin,
            Dictionary<Guid, SpecificMarginCalculationResultSurrogate> overheadItemsExtraMargin) {
            this.Type = resourceType;
            this.FixedMargin = fixedMargin;
            this.ProvisionalSumsMargin = provisionalSumsMargin;
            this.RiskAndOpportunitiesMargin = riskAndOpportunitiesMargin;
            this.PremarginAdjustmentsMargin = premarginAdjustmentsMargin;

            this.PostmarginAdjustment = postMarginAdjustment;

            this.ResourceFolderDirectMarginTotalsWithoutSellRates = resourceFolderDirectMarginTotalsWithoutSellRates;
            this.ResourceFolderDirectEscalationMarginTotalsWithoutSellRates = resourceFolderDirectEscalationMarginTotalsWithoutSellRates;
            this.DirectMarginTotalWithSellRates = directMarginTotalWithSellRates;
            this.DirectItemsOverrideMargin = directItemsOverrideMargin;
            this.DirectItemsExtraMargin = directItemsExtraMargin;

            this.ResourceFolderOverheadMarginTotalsWithoutSellRates = resourceFolderOverheadMarginTotalsWithoutSellRates;
            this.ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates = resourceFolderOverheadEscalationMarginTotalsWithoutSellRates;
            this.OverheadMarginTotalWithSellRates = overheadMarginTotalWithSellRates;
            this.OverheadItemsOverrideMargin = overheadItemsOverrideMargin;
            this.OverheadItemsExtraMargin = overheadItemsExtraMargin;
            // ToArray runs the lazy GetMargins at once, so every element is converted here. A null
            // collection throws at this point, when the foreach begins.
            this.MarginCalculationResults = GetMargins(marginCalculationResults).ToArray();
        }

        /// <summary>
        /// Yields each result as the concrete ProjectMarginCalculationResult that member 17 is
        /// declared with. For a collection holding one ProjectMarginCalculationResult and one other
        /// implementation, the first comes back as the same instance and the second as a new object
        /// from Create, giving an array of two in the collection's order.
        /// </summary>
        private static IEnumerable<ProjectMarginCalculationResult> GetMargins(ICollection<IProjectMarginCalculationResult> marginCalculationResults) {
            foreach (var result in marginCalculationResults) {
                if (result is ProjectMarginCalculationResult margin) {
                    yield return margin;
                } else {
                    yield return ProjectMarginCalculationResult.Create(result);
                }
            }
        }

        /// <summary>
        /// Converts a <see cref="ResourceTypeMarginCalculationResult"/> to <see cref="ResourceTypeMarginCalculationResultSurrogate"/>
        /// </summary>
        /// <param name="value">A <see cref="ResourceTypeMarginCalculationResult"/> to convert</param>
        /// <returns><see cref="ResourceTypeMarginCalculationResultSurrogate"/></returns>
        public static implicit operator ResourceTypeMarginCalculationResultSurrogate(ResourceTypeMarginCalculationResult value) {
            if (value != null) {
                // Passes MarginCalculationResults.Values, so only the values reach member 17 and
                // the keys of that collection are not stored. Each per-item value is cast first to
                // SpecificMarginCalculationResult and then to the surrogate, so every entry has to
                // be convertible to that concrete type.
                return new ResourceTypeMarginCalculationResultSurrogate(value.Type,
                    value.FixedMargin,
                    value.ProvisionalSumsMargin,
                    value.RiskAndOpportunitiesMargin,
                    value.PremarginAdjustmentsMargin,
                    value.PostmarginAdjustment,
                    value.MarginCalculationResults.Values,
                    value.ResourceFolderDirectMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.ResourceFolderDirectEscalationMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.DirectMarginTotalWithSellRates,
                    value.DirectItemsOverrideMargin.ToDictionaryWithCapacity(i => i.Key, i => (SpecificMarginCalculationResultSurrogate)(SpecificMarginCalculationResult)i.Value),
                    value.DirectItemsExtraMargin.ToDictionaryWithCapacity(i => i.Key, i => (SpecificMarginCalculationResultSurrogate)(SpecificMarginCalculationResult)i.Value),
                    value.ResourceFolderOverheadMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.OverheadMarginTotalWithSellRates,
                    value.OverheadItemsOverrideMargin.ToDictionaryWithCapacity(i => i.Key, i => (SpecificMarginCalculationResultSurrogate)(SpecificMarginCalculationResult)i.Value),
                    value.OverheadItemsExtraMargin.ToDictionaryWithCapacity(i => i.Key, i => (SpecificMarginCalculationResultSurrogate)(SpecificMarginCalculationResult)i.Value));
            }
            // A null result gives a null surrogate, not an empty one.
            return null;
        }

        /// <summary>
        /// Converts a <see cref="ResourceTypeMarginCalculationResultSurrogate"/> to <see cref="ResourceTypeMarginCalculationResult"/>
        /// </summary>
        /// <param name="value">A <see cref="ResourceTypeMarginCalculationResultSurrogate"/> to convert</param>
        /// <returns><see cref="ResourceTypeMarginCalculationResult"/></returns>
        public static implicit operator ResourceTypeMarginCalculationResult(ResourceTypeMarginCalculationResultSurrogate value) {
            if (value != null) {
                // The project margin results go over as an array typed to the interface. Cast
                // cannot fail here, because the array only holds ProjectMarginCalculationResult
                // elements. Each map is rebuilt through ToDictionaryWithCapacity under the same
                // keys, and per-item surrogates are turned back into
                // SpecificMarginCalculationResult before being typed as
                // ISpecificMarginCalculationResult.
                return new ResourceTypeMarginCalculationResult(value.Type,
                    value.FixedMargin,
                    value.ProvisionalSumsMargin,
                    value.RiskAndOpportunitiesMargin,
                    value.PremarginAdjustmentsMargin,
                    value.PostmarginAdjustment,
                    value.MarginCalculationResults.Cast<IProjectMarginCalculationResult>().ToArray(),
                    value.ResourceFolderDirectMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.ResourceFolderDirectEscalationMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.DirectMarginTotalWithSellRates,
                    value.DirectItemsOverrideMargin.ToDictionaryWithCapacity(i => i.Key, i => (ISpecificMarginCalculationResult)(SpecificMarginCalculationResult)i.Value),
                    value.DirectItemsExtraMargin.ToDictionaryWithCapacity(i => i.Key, i => (ISpecificMarginCalculationResult)(SpecificMarginCalculationResult)i.Value),
                    value.ResourceFolderOverheadMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                    value.OverheadMarginTotalWithSellRates,
                    value.OverheadItemsOverrideMargin.ToDictionaryWithCapacity(i => i.Key, i => (ISpecificMarginCalculationResult)(SpecificMarginCalculationResult)i.Value),
                    value.OverheadItemsExtraMargin.ToDictionaryWithCapacity(i => i.Key, i => (ISpecificMarginCalculationResult)(SpecificMarginCalculationResult)i.Value));
            }
            // As in the other direction, a null surrogate gives a null result.
            return null;
        }
    }
}
