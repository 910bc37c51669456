/*
 * Holds the margins of one resource type as separate parts and works out each total from them when
 * it is read. Changing a part through its setter therefore changes every total that includes it.
 * Per-folder margins without sell rates and per-item override and extra margins are kept in maps
 * keyed by Guid. Margins with sell rates are single nullable values. Missing maps and null values
 * count as 0 in every sum. ProjectMarginResults sums these totals over the resource types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// The margins of one resource type. The totals are summed from the parts when read.
    /// </summary>
    public class ResourceTypeMarginCalculationResult : IResourceTypeMarginCalculationResult
    {
        /// <summary>
        /// Builds an empty result: all amounts are 0, there are no project margins, the sell-rate
        /// margins are null and every map is empty, so all totals read 0.
        /// </summary>
        public ResourceTypeMarginCalculationResult(ResourceType type)
            : this(type, 0m, 0m, 0m, 0m, 0m, new IProjectMarginCalculationResult[0], null, null, null, null, null, null, null, null, null, null)
        {
        }

        public ResourceTypeMarginCalculationResult(ResourceType type,
            decimal fixedMargin,
            decimal provisionalSumsMargin,
            decimal riskAndOpportunitiesMargin,
            decimal premarginAdjustmentsMargin,
            decimal postmarginAdjustment,
            ICollection<IProjectMarginCalculationResult> marginCalculationResults,
            IDictionary<Guid, decimal?> resourceFolderDirectMarginTotalsWithoutSellRates,
            IDictionary<Guid, decimal?> resourceFolderDirectEscalationMarginTotalsWithoutSellRates,
            decimal? directMarginTotalWithSellRates,
            IDictionary<Guid, ISpecificMarginCalculationResult> directItemsOverrideMargin,
            IDictionary<Guid, ISpecificMarginCalculationResult> directItemsExtraMargin,
            IDictionary<Guid, decimal?> resourceFolderOverheadMarginTotalsWithoutSellRates,
            IDictionary<Guid, decimal?> resourceFolderOverheadEscalationMarginTotalsWithoutSellRates,
            decimal? overheadMarginTotalWithSellRates,
            IDictionary<Guid, ISpecificMarginCalculationResult> overheadItemsOverrideMargin,
            IDictionary<Guid, ISpecificMarginCalculationResult> overheadItemsExtraMargin)
        {
            Type = type;
            FixedMargin = fixedMargin;
            ProvisionalSumsMargin = provisionalSumsMargin;
            RiskAndOpportunitiesMargin = riskAndOpportunitiesMargin;
            PremarginAdjustmentsMargin = premarginAdjustmentsMargin;
            PostmarginAdjustment = postmarginAdjustment;
            // Keyed by each result's Id. Two results with the same Id make ToDictionary throw
            // ArgumentException, and a null element throws as well.
            MarginCalculationResults = (marginCalculationResults ?? new IProjectMarginCalculationResult[0]).ToDictionary(i => i.Id, i => i);
            // Null maps become empty, so the getters below need no null checks. Maps that are
            // passed in are kept as the same instances, not copied.
            ResourceFolderDirectMarginTotalsWithoutSellRates = resourceFolderDirectMarginTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            ResourceFolderDirectEscalationMarginTotalsWithoutSellRates = resourceFolderDirectEscalationMarginTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            DirectMarginTotalWithSellRates = directMarginTotalWithSellRates;
            DirectItemsOverrideMargin = directItemsOverrideMargin ?? new Dictionary<Guid, ISpecificMarginCalculationResult>();
            DirectItemsExtraMargin = directItemsExtraMargin ?? new Dictionary<Guid, ISpecificMarginCalculationResult>();
            ResourceFolderOverheadMarginTotalsWithoutSellRates = resourceFolderOverheadMarginTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates = resourceFolderOverheadEscalationMarginTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            OverheadMarginTotalWithSellRates = overheadMarginTotalWithSellRates;
            OverheadItemsOverrideMargin = overheadItemsOverrideMargin ?? new Dictionary<Guid, ISpecificMarginCalculationResult>();
            OverheadItemsExtraMargin = overheadItemsExtraMargin ?? new Dictionary<Guid, ISpecificMarginCalculationResult>();
        }

        public ResourceType Type { get; }

        /// <summary>
        /// Every margin of the type; the post-margin adjustment is not a margin and is left out.
        /// </summary>
        public decimal TotalMargin =>
            FixedMargin + ProvisionalSumsMargin + RiskAndOpportunitiesMargin + PremarginAdjustmentsMargin
            + (DirectMarginTotalWithSellRates ?? decimal.Zero) + DirectMarginTotalWithoutSellRates + DirectMarginEscalationTotalWithoutSellRates
            + (OverheadMarginTotalWithSellRates ?? decimal.Zero) + OverheadMarginTotalWithoutSellRates + OverheadMarginEscalationTotalWithoutSellRates
            + DirectSpecificMarginTotal + OverheadSpecificMarginTotal
            + MarginCalculationResults.Values.Sum(m => m.Margin);

        public decimal FixedMargin { get; set; }

        public decimal ProvisionalSumsMargin { get; set; }

        public decimal RiskAndOpportunitiesMargin { get; set; }

        public decimal PremarginAdjustmentsMargin { get; set; }

        /// <summary>
        /// Not part of TotalMargin. With FixedMargin 100, a direct folder margin of 20, one
        /// override item of 5, a PostmarginAdjustment of 30 and every other part 0, TotalMargin is
        /// 125.
        /// </summary>
        public decimal PostmarginAdjustment { get; set; }

        /// <summary>
        /// ProjectMarginResults looks margins up in this map by margin id, and TotalMargin adds the
        /// Margin of every entry.
        /// </summary>
        public IDictionary<Guid, IProjectMarginCalculationResult> MarginCalculationResults { get; set; }

        public IDictionary<Guid, decimal?> ResourceFolderDirectMarginTotalsWithoutSellRates { get; set; }

        public IDictionary<Guid, decimal?> ResourceFolderDirectEscalationMarginTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Null means the type has no margin from sell rates. TotalMargin counts it as 0, while
        /// ProjectMarginResults keeps the sum null when no type has one.
        /// </summary>
        public decimal? DirectMarginTotalWithSellRates { get; set; }

        /// <summary>
        /// A folder whose margin is null counts as 0, so folder values 20 and null give 20.
        /// </summary>
        public decimal DirectMarginTotalWithoutSellRates => Sum(ResourceFolderDirectMarginTotalsWithoutSellRates);

        public decimal DirectMarginEscalationTotalWithoutSellRates => Sum(ResourceFolderDirectEscalationMarginTotalsWithoutSellRates);

        public IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsOverrideMargin { get; set; }

        public IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsExtraMargin { get; set; }

        public decimal DirectItemsOverrideMarginTotal => Sum(DirectItemsOverrideMargin);

        public decimal DirectItemsExtraMarginTotal => Sum(DirectItemsExtraMargin);

        /// <summary>
        /// Override margins and extra margins are both added; neither replaces the other.
        /// </summary>
        public decimal DirectSpecificMarginTotal => DirectItemsOverrideMarginTotal + DirectItemsExtraMarginTotal;

        public IDictionary<Guid, decimal?> ResourceFolderOverheadMarginTotalsWithoutSellRates { get; set; }

        public IDictionary<Guid, decimal?> ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates { get; set; }

        public decimal? OverheadMarginTotalWithSellRates { get; set; }

        /// <summary>
        /// Works like the direct folder sum, over the overhead folders instead.
        /// </summary>
        public decimal OverheadMarginTotalWithoutSellRates => Sum(ResourceFolderOverheadMarginTotalsWithoutSellRates);

        public decimal OverheadMarginEscalationTotalWithoutSellRates => Sum(ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates);

        public IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsOverrideMargin { get; set; }

        public IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsExtraMargin { get; set; }

        public decimal OverheadItemsOverrideMarginTotal => Sum(OverheadItemsOverrideMargin);

        public decimal OverheadItemsExtraMarginTotal => Sum(OverheadItemsExtraMargin);

        public decimal OverheadSpecificMarginTotal => OverheadItemsOverrideMarginTotal + OverheadItemsExtraMarginTotal;

        /// <summary>
        /// Both overloads return 0 for a null map. This one counts null values as 0; the other
        /// skips null entries and adds each entry's MarginTotal.
        /// </summary>
        private static decimal Sum(IDictionary<Guid, decimal?> values)
        {
            return values?.Values.Sum(v => v ?? decimal.Zero) ?? decimal.Zero;
        }

        private static decimal Sum(IDictionary<Guid, ISpecificMarginCalculationResult> values)
        {
            return values?.Values.Where(v => v != null).Sum(v => v.MarginTotal) ?? decimal.Zero;
        }
    }
}
