/*
 * Holds a project's margins as one result per resource type and derives every project-wide margin
 * by summing those results when it is read. Only the contract value, the tax and the project
 * totals are stored directly. Null resource type entries are skipped in every sum. The sell-rate
 * margins stay null, not 0, when no type has a value. The per-margin totals can be read for one
 * margin id or for all ids at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// The margins of a project, kept per resource type, with the project totals the margin
    /// calculation sets. The project-wide margins are sums over the resource types.
    /// </summary>
    public class ProjectMarginResults : IProjectMarginResults
    {
        /// <summary>
        /// Empty results for every non-group resource type.
        /// </summary>
        public ProjectMarginResults()
        {
            // Each type gets an empty result, so every sum reads 0 until the calculation replaces
            // the results.
            ResourceTypeMarginResults = CommonConstants.NonGroupResourceTypes
                .ToDictionary(t => t, t => (IResourceTypeMarginCalculationResult)new ResourceTypeMarginCalculationResult(t));
        }

        public ProjectMarginResults(decimal basicContractValue, decimal taxAmount, decimal taxAmountWithEscalation, decimal projectTotal,
            decimal projectTotalWithEscalation, decimal projectTotalWithAnticipated, decimal projectTotalWithAnticipatedAndEscalation,
            Dictionary<ResourceType, IResourceTypeMarginCalculationResult> resourceTypeMarginResults)
        {
            BasicContractValue = basicContractValue;
            TaxAmount = taxAmount;
            TaxAmountWithEscalation = taxAmountWithEscalation;
            ProjectTotal = projectTotal;
            ProjectTotalWithEscalation = projectTotalWithEscalation;
            ProjectTotalWithAnticipated = projectTotalWithAnticipated;
            ProjectTotalWithAnticipatedAndEscalation = projectTotalWithAnticipatedAndEscalation;
            // A null map becomes empty, so the sums read 0 instead of throwing.
            ResourceTypeMarginResults = resourceTypeMarginResults ?? new Dictionary<ResourceType, IResourceTypeMarginCalculationResult>();
        }

        public Dictionary<ResourceType, IResourceTypeMarginCalculationResult> ResourceTypeMarginResults { get; set; }

        /// <summary>
        /// Sums each type's TotalMargin, which leaves out its post-margin adjustment;
        /// PostmarginAdjustment sums that separately.
        /// </summary>
        public decimal MarginTotal => Sum(r => r.TotalMargin);

        /// <summary>
        /// Null only when neither sell-rate margin has a value. Otherwise a missing side counts as
        /// 0, so direct 40 and overhead null give 40.
        /// </summary>
        public decimal? MarginTotalFromResourcesWithSellRates =>
            DirectMarginFromResourcesWithSellRates.HasValue || OverheadMarginFromResourcesWithSellRates.HasValue
                ? (DirectMarginFromResourcesWithSellRates ?? decimal.Zero) + (OverheadMarginFromResourcesWithSellRates ?? decimal.Zero)
                : (decimal?)null;

        public decimal BasicContractValue { get; set; }

        public decimal TaxAmount { get; set; }

        public decimal TaxAmountWithEscalation { get; set; }

        public decimal ProjectTotal { get; set; }

        public decimal ProjectTotalWithEscalation { get; set; }

        public decimal ProjectTotalWithAnticipated { get; set; }

        public decimal ProjectTotalWithAnticipatedAndEscalation { get; set; }

        /// <summary>
        /// Adds only TaxAmount; TaxAmountWithEscalation is not used here.
        /// </summary>
        public decimal ProjectTotalWithTax => ProjectTotal + TaxAmount;

        public decimal FixedMargin => Sum(r => r.FixedMargin);

        public decimal ProvisionalSumsMargin => Sum(r => r.ProvisionalSumsMargin);

        public decimal RiskAndOpportunitiesMargin => Sum(r => r.RiskAndOpportunitiesMargin);

        public decimal PremarginAdjustmentsMargin => Sum(r => r.PremarginAdjustmentsMargin);

        public decimal PostmarginAdjustment => Sum(r => r.PostmarginAdjustment);

        public decimal DirectSpecificMargin => Sum(r => r.DirectSpecificMarginTotal);

        public decimal OverheadSpecificMargin => Sum(r => r.OverheadSpecificMarginTotal);

        /// <summary>
        /// Types whose sell-rate margin is null are skipped. Two types with 10 and null give 10,
        /// and all null gives null.
        /// </summary>
        public decimal? DirectMarginFromResourcesWithSellRates => SumNullable(r => r.DirectMarginTotalWithSellRates);

        public decimal DirectMarginFromResourcesWithoutSellRates => Sum(r => r.DirectMarginTotalWithoutSellRates);

        public decimal DirectEscalationMarginFromResourcesWithoutSellRates => Sum(r => r.DirectMarginEscalationTotalWithoutSellRates);

        public decimal? OverheadMarginFromResourcesWithSellRates => SumNullable(r => r.OverheadMarginTotalWithSellRates);

        public decimal OverheadMarginFromResourcesWithoutSellRates => Sum(r => r.OverheadMarginTotalWithoutSellRates);

        public decimal OverheadEscalationMarginFromResourcesWithoutSellRates => Sum(r => r.OverheadMarginEscalationTotalWithoutSellRates);

        /// <summary>
        /// The Overall margin summed over the resource types.
        /// </summary>
        public decimal OverallMargin => CalculateTotalMargin(MarginConstants.Overall.Id);

        /// <summary>
        /// The Corporate margin summed over the resource types.
        /// </summary>
        public decimal CorporateMargin => CalculateTotalMargin(MarginConstants.Corporate.Id);

        /// <summary>
        /// One project margin summed over the resource types; 0 when it was not calculated.
        /// </summary>
        public decimal CalculateTotalMargin(Guid marginId)
        {
            // A type whose margin map is null or has no entry for marginId adds 0, so an id that
            // was never calculated gives 0 instead of an error.
            return Sum(r => r.MarginCalculationResults != null && r.MarginCalculationResults.TryGetValue(marginId, out var margin) ? margin.Margin : decimal.Zero);
        }

        /// <summary>
        /// Every calculated project margin, keyed by margin id, summed over the resource types.
        /// </summary>
        public Dictionary<Guid, decimal> CalculateTotalMargins()
        {
            // Groups by each margin's own Id. The result holds only ids that at least one type
            // calculated, so a missing key means the margin was never calculated;
            // CalculateTotalMargin answers 0 for such an id instead.
            return ResourceTypeMarginResults.Values
                .Where(r => r?.MarginCalculationResults != null)
                .SelectMany(r => r.MarginCalculationResults.Values)
                .GroupBy(m => m.Id)
                .ToDictionary(g => g.Key, g => g.Sum(m => m.Margin));
        }

        private decimal Sum(Func<IResourceTypeMarginCalculationResult, decimal> value)
        {
            // An empty map sums to 0.
            return ResourceTypeMarginResults.Values.Where(r => r != null).Sum(value);
        }

        private decimal? SumNullable(Func<IResourceTypeMarginCalculationResult, decimal?> value)
        {
            // Only values that are set are kept, so an empty array means no type had a value.
            var values = ResourceTypeMarginResults.Values.Where(r => r != null).Select(value).Where(v => v.HasValue).ToArray();
            return values.Length == 0 ? (decimal?)null : values.Sum();
        }
    }
}
