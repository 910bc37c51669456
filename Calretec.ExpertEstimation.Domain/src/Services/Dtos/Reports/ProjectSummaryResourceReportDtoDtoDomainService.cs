/*
 * Builds a project summary report DTO by gathering results already computed for direct and
 * overhead cost schedule items, margin settings and margin results into one object. CreateReport
 * is the only public method. It counts Standard-mode and unfinished items and turns summation
 * items into summation lines. It converts pre-margin adjustments, risks and opportunities,
 * post-margin adjustments and provisional sums into report rows, and builds one row per non-group
 * resource type through GetReportResourceTypeDto. The injected resource usage report service is
 * the only stored dependency, used just to map each summation line's cost estimate resource usage
 * to per-type totals.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Calculations.Calculators;
    using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
    using Calretec.ExpertEstimation.Constants;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.Dtos.ProjectSummary;
    using Calretec.ExpertEstimation.Dtos.Reports;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Domain.Entities;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// Holds no state beyond the injected mapping service. Every input to a report arrives as a
    /// CreateReport argument, so nothing carries over from one report to the next.
    /// </summary>
    public class ProjectSummaryResourceReportDtoDtoDomainService : DomainService, IProjectSummaryReportDtoDomainService
    {
        /// <summary>
        /// Called once for each direct or overhead summation line, so a report with no summation
        /// lines never uses it.
        /// </summary>
        private readonly IResourceUsageReportDtoDomainService _resourceUsageReportDtoDomainService;

        /// <summary>
        /// The dependency is stored without a null check, so a null service only fails when
        /// CreateReport reaches its first summation line.
        /// </summary>
        public ProjectSummaryResourceReportDtoDtoDomainService(IResourceUsageReportDtoDomainService resourceUsageReportDtoDomainService)
        {
            _resourceUsageReportDtoDomainService = resourceUsageReportDtoDomainService;
        }

        /// <summary>
        /// Assembles the summary from results already calculated elsewhere; nothing is recalculated
        /// here except the per-type margin ratios.
        /// </summary>
        public ProjectSummaryReportDto CreateReport(
            CalculateResourceSellRateMode sellRateMode,
            decimal provisionalSumTotal,
            ProjectEstimatedCosts projectEstimatedCosts,
            ProjectMarginSettings projectMarginSettings,
            ProjectMarginResults projectMarginResults,
            ResourceSchedule resourceSchedule,
            ResourceUsageCalculator resourceUsageCalculator,
            Dictionary<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult> directResultsByItem,
            Dictionary<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult> overheadResultsByItem,
            ResourceUsage directResourceUsage,
            ResourceUsage overheadResourceUsage,
            IReadOnlyDictionary<Guid, decimal> directCarbonFactorTotals,
            IReadOnlyDictionary<Guid, decimal> overheadCarbonFactorTotals,
            IEnumerable<ProjectMessageDto> projectMessages,
            string projectTenderNumber)
        {
            // Computed once here and then searched by folder name for each non-group resource type
            // in the ResourceTypes projection below.
            var resourceTypeFolders = resourceSchedule.CategoryFolders.GetResourceTypeFolders();
            // Only Normal-mode items are counted here; items in other modes are excluded from the
            // item counts but still take part in the summation lines and provisional sums below.
            var directCostItemCount = directResultsByItem
                .Where(kvp => kvp.Key.Mode == CostScheduleItemMode.Standard)
                .ToArray();
            // Both arrays exist only to be counted, so the later Count() is just the array length:
            // five direct items of which three are Standard give DirectCostItemCount 3.
            var overheadCostItemCount = overheadResultsByItem
                .Where(kvp => kvp.Key.Mode == CostScheduleItemMode.Standard)
                .ToArray();

            // The casts to Dictionary in this initializer throw InvalidCastException when the
            // supplied read-only dictionaries or unit quantities are some other implementation.
            var result = new ProjectSummaryReportDto(projectMessages, projectTenderNumber)
            {
                ResourceSellRateMode = sellRateMode,
                ProjectEstimatedCosts = projectEstimatedCosts.ToDto(),
                ProjectMarginSettings = ProjectMarginSettingsDto.Create(projectMarginSettings),
                ProjectMarginResults = ProjectSummaryReportMarginResultsDto.Create(projectMarginResults),
                ProvisionalSumTotal = provisionalSumTotal,
                ResourceTypes = CommonConstants
                    .NonGroupResourceTypes
                    .Select(rt =>
                    {
                        // First throws if the schedule has no folder whose name equals the enum
                        // name, so every non-group resource type needs a matching type folder and
                        // renaming an enum member breaks this lookup.
                        var typeFolder = resourceTypeFolders.First(f => f.Name == rt.ToString());
                        // The child folders feed only the "averaged" flags, which ignore the type
                        // folder itself by Id whether or not it appears among its children.
                        var childFolders = resourceSchedule.CategoryFolders.GetChildFolders(typeFolder);

                        // Rows come out in the order of CommonConstants.NonGroupResourceTypes, not
                        // in folder order. The enum value rt keys the lookups into the estimated
                        // costs, margin results and margin settings.
                        return GetReportResourceTypeDto(
                            projectEstimatedCosts,
                            rt,
                            projectMarginSettings,
                            typeFolder,
                            projectMarginResults,
                            childFolders.ToArray());
                    })
                    .ToList(),
                DirectCostItemCount = directCostItemCount.Count(),
                OverheadCostItemCount = overheadCostItemCount.Count(),
                DirectSummationLines = directResultsByItem
                    .Where(kvp => kvp.Value.IsSummation)
                    .Select(kvp => new ProjectSummarySummationLineReportDto
                    {
                        LineNumber = kvp.Key.LineNumber,
                        Description = kvp.Key.Description,
                        ReferencedLineNumbers = kvp.Value.ReferencedLines != null && kvp.Value.ReferencedLines.Any() ? kvp.Value.ReferencedLines.ToList() : null,
                        EstimatedTotal = kvp.Value.EstimatedTotal,
                        UnitTotals = kvp.Value.ResourceUsage.UnitQuantities,
                        CarbonFactorTotals = kvp.Value.CarbonFactorUsage,
                        ResourceTypeTotals = _resourceUsageReportDtoDomainService.Map(kvp.Value.CostEstimateResourceUsage, resourceUsageCalculator).ResourceTypeTotals
                    })
                    .ToList(),
                OverheadSummationLines = overheadResultsByItem
                    .Where(kvp => kvp.Value.IsSummation)
                    .Select(kvp => new ProjectSummarySummationLineReportDto
                    {
                        LineNumber = kvp.Key.LineNumber,
                        Description = kvp.Key.Description,
                        ReferencedLineNumbers = kvp.Value.ReferencedLines != null && kvp.Value.ReferencedLines.Any() ? kvp.Value.ReferencedLines.ToList() : null,
                        EstimatedTotal = kvp.Value.EstimatedTotal,
                        UnitTotals = kvp.Value.ResourceUsage.UnitQuantities,
                        CarbonFactorTotals = kvp.Value.CarbonFactorUsage,
                        ResourceTypeTotals = _resourceUsageReportDtoDomainService.Map(kvp.Value.CostEstimateResourceUsage, resourceUsageCalculator).ResourceTypeTotals
                    })
                    .ToList(),
                PostAdjustments = BuildPostAdjustmentItemDtoList(projectMarginSettings.PostMarginAdjustments),
                UnfinishedDirectCostItemCount = directResultsByItem.Keys.Count(csi =>
                    csi.Mode == CostScheduleItemMode.Standard && csi.ItemState == CostScheduleItemState.Unfinished),
                UnfinishedOverheadCostItemCount = overheadResultsByItem.Keys.Count(csi =>
                    csi.Mode == CostScheduleItemMode.Standard && csi.ItemState == CostScheduleItemState.Unfinished),
                PreAdjustments = BuildPreAdjustmentItemDtoList(projectMarginSettings.PremarginAdjustments),
                RiskAndOpportunities = BuildRiskAndOpportunityItemDtoList(projectMarginSettings.RiskAndOpportunities),
                ProvisionalSums = BuildProvisionalSumItemDtoList(directResultsByItem),
                DirectResourceUsage = directResourceUsage,
                OverheadResourceUsage = overheadResourceUsage,
                DirectCarbonFactorTotals = (Dictionary<Guid, decimal>)directCarbonFactorTotals,
                OverheadCarbonFactorTotals = (Dictionary<Guid, decimal>)overheadCarbonFactorTotals
            };

            // Every collection in the DTO is built with ToList before this point, so its
            // membership is fixed and no deferred query runs later. Summation lines get a null
            // ReferencedLineNumbers both when the result has no referenced lines and when that
            // list is empty. The unfinished counts use the same Standard filter as the item
            // counts, so an unfinished item in another mode is not counted.
            return result;
        }

        /// <summary>
        /// Null amounts become zero in the report, so an unset adjustment and one set to zero look
        /// the same.
        /// </summary>
        private List<ProjectSummaryReportPreAdjustmentItemDto> BuildPreAdjustmentItemDtoList(IPremarginAdjustment[] preAdjustments)
            => preAdjustments.Select(pa => ConstReportPreAdjustmentItemDto(pa)).ToList();

        /// <summary>
        /// Copies Comment into Description and Subcontract into Subcontractor. Each of the five
        /// nullable amounts becomes zero when unset, so Labour null and Plant 250 give Labour 0 and
        /// Plant 250.
        /// </summary>
        private ProjectSummaryReportPreAdjustmentItemDto ConstReportPreAdjustmentItemDto(IPremarginAdjustment postAdjustment)
        {
            var result = new ProjectSummaryReportPreAdjustmentItemDto()
            {
                Description = postAdjustment.Comment,
                Labour = postAdjustment.Labour.GetValueOrDefault(),
                Material = postAdjustment.Material.GetValueOrDefault(),
                Plant = postAdjustment.Plant.GetValueOrDefault(),
                Subcontractor = postAdjustment.Subcontract.GetValueOrDefault(),
                Other = postAdjustment.Other.GetValueOrDefault()
            };
            return result;
        }

        /// <summary>
        /// PercentageLikely defaults to zero when unset, same as the cost amounts.
        /// </summary>
        private List<ProjectSummaryReportRiskAndOpportunityItemDto> BuildRiskAndOpportunityItemDtoList(IRiskAndOpportunity[] riskAndOpportunities)
            => riskAndOpportunities.Select(rno => ConstReportRiskAndOpportunityItemDto(rno)).ToList();

        /// <summary>
        /// Uses the same field mapping as the pre-margin rows, plus PercentageLikely, which is
        /// copied as stored with no scaling applied here.
        /// </summary>
        private ProjectSummaryReportRiskAndOpportunityItemDto ConstReportRiskAndOpportunityItemDto(IRiskAndOpportunity riskAndOpportunity)
        {
            var result = new ProjectSummaryReportRiskAndOpportunityItemDto()
            {
                Description = riskAndOpportunity.Comment,
                Labour = riskAndOpportunity.Labour.GetValueOrDefault(),
                Material = riskAndOpportunity.Material.GetValueOrDefault(),
                Plant = riskAndOpportunity.Plant.GetValueOrDefault(),
                Subcontractor = riskAndOpportunity.Subcontract.GetValueOrDefault(),
                Other = riskAndOpportunity.Other.GetValueOrDefault(),
                PercentageLikely = riskAndOpportunity.PercentageLikely.GetValueOrDefault(),
            };
            // No range check is made on PercentageLikely, so negative or very large values pass
            // into the report unchanged.
            return result;
        }

        /// <summary>
        /// Null amounts become zero in the report.
        /// </summary>
        private List<ProjectSummaryReportPostAdjustmentItemDto> BuildPostAdjustmentItemDtoList(IPostMarginAdjustment[] postAdjustments)
            => postAdjustments.Select(pa => ConstReportPostAdjustmentItemDto(pa)).ToList();

        /// <summary>
        /// A post-margin row has a single Amount rather than five per-type amounts, and its text
        /// comes from Description, not Comment.
        /// </summary>
        private ProjectSummaryReportPostAdjustmentItemDto ConstReportPostAdjustmentItemDto(IPostMarginAdjustment postAdjustment)
        {
            var result = new ProjectSummaryReportPostAdjustmentItemDto()
            {
                Amount = postAdjustment.Amount.GetValueOrDefault(),
                Description = postAdjustment.Description
            };
            return result;
        }

        /// <summary>
        /// Items with a provisional sum of zero are still listed, because only HasValue is checked;
        /// items whose value is null are skipped.
        /// </summary>
        private List<ProjectSummaryReportProvisionalSumItemDto> BuildProvisionalSumItemDtoList(IDictionary<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult> directCostItems)
            => directCostItems.Where(kvp => kvp.Key.ProvisionalSum.HasValue).Select(kvp => ConstructProvisionalSumItemDto(kvp.Key)).ToList();

        /// <summary>
        /// Only reached for items whose ProvisionalSum has a value, so the zero fallback of
        /// GetValueOrDefault never applies here. A stored 0 still produces a row with Amount 0.
        /// </summary>
        private ProjectSummaryReportProvisionalSumItemDto ConstructProvisionalSumItemDto(IDirectCostScheduleItem directCostItem)
        {
            var result = new ProjectSummaryReportProvisionalSumItemDto()
            {
                LineNumber = directCostItem.LineNumber,
                Description = directCostItem.Description,
                Amount = directCostItem.ProvisionalSum.GetValueOrDefault()
            };
            return result;
        }

        /// <summary>
        /// Builds one per-type row; the margin percentage is derived from totals when they are
        /// non-zero and falls back to the type folder's own percentage, or zero if that is unset.
        /// </summary>
        private static ProjectSummaryReportResourceTypeDto GetReportResourceTypeDto(
            ProjectEstimatedCosts projectEstimatedCosts,
            ResourceType resourceType,
            ProjectMarginSettings projectMarginSettings,
            IResourceFolder typeFolder,
            ProjectMarginResults projectMarginResults,
            IReadOnlyCollection<IResourceFolder> childFolders)
        {
            // Indexing throws KeyNotFoundException if the estimated costs or margin results hold
            // no entry for this resource type; both dictionaries must cover every non-group
            // resource type.
            var resourceTypeEstimatedCosts = projectEstimatedCosts.ResourceTypeCosts[resourceType];
            // The margin settings' ResourceTypeMargins is indexed by the same type further down,
            // and ResourceTypeMarginResults is indexed again for the specific margins. All three
            // lookups therefore need an entry for every non-group type.
            var resourceTypeMarginCalculationResult = projectMarginResults.ResourceTypeMarginResults[resourceType];

            // Margin percentages are ratios, not multiplied by 100: a margin total of 150 on a
            // direct total without sell rates of 1000 gives 0.15.
            var result = new ProjectSummaryReportResourceTypeDto
            {
                ResourceType = resourceType,
                Name = resourceType.ToDescription(),
                DirectCostMarginPercentage = resourceTypeEstimatedCosts.DirectTotalWithoutSellRates.IsNotNullOrZero()
                    ? resourceTypeMarginCalculationResult.DirectMarginTotalWithoutSellRates / resourceTypeEstimatedCosts.DirectTotalWithoutSellRates.Value
                    : typeFolder.DirectMarginPercentage.GetValueOrDefault(),
                DirectCostMarginPercentageAveraged = childFolders.Any(f => f.Id != typeFolder.Id && f.DirectMarginPercentage.IsNotNullOrZero()),
                DirectTotal = resourceTypeEstimatedCosts.DirectTotal,
                DirectTotalWithoutResourceSell = resourceTypeEstimatedCosts.DirectTotalWithoutSellRates,
                DirectTotalWithResourceSell = resourceTypeEstimatedCosts.DirectTotalWithSellRates,
                OverheadCostMarginPercentage = resourceTypeEstimatedCosts.OverheadTotalWithoutSellRates.IsNotNullOrZero()
                    ? resourceTypeMarginCalculationResult.OverheadMarginTotalWithoutSellRates / resourceTypeEstimatedCosts.OverheadTotalWithoutSellRates.Value
                    : typeFolder.OverheadMarginPercentage.GetValueOrDefault(),
                OverheadCostMarginPercentageAveraged = childFolders.Any(f => f.Id != typeFolder.Id && f.OverheadMarginPercentage.IsNotNullOrZero()),
                OverheadTotal = resourceTypeEstimatedCosts.OverheadTotal,
                OverheadTotalWithoutResourceSell = resourceTypeEstimatedCosts.OverheadTotalWithoutSellRates,
                OverheadTotalWithResourceSell = resourceTypeEstimatedCosts.OverheadTotalWithSellRates,
                RiskAndOpportunityTotal = resourceTypeEstimatedCosts.RiskAndOpportunitiesTotal,
                PremarginAdjustmentTotal = resourceTypeEstimatedCosts.PremarginAdjustmentsTotal,
                PremarginAdjustmentsMarginPercentage = projectMarginSettings.ResourceTypeMargins[resourceType].PremarginAdjustmentsMarginPercentage,
                RiskOpportunitiesMarginPercentage = projectMarginSettings.ResourceTypeMargins[resourceType].RiskOpportunitiesMarginPercentage,
                Subtotal = resourceTypeEstimatedCosts.Subtotal,
                Total = resourceTypeEstimatedCosts.Total,
                TotalWithoutSellRates = resourceTypeEstimatedCosts.TotalWithoutSellRates,
                TotalWithSellRates = resourceTypeEstimatedCosts.TotalWithSellRates,
                // specific margins
                DirectSpecificMargin = projectMarginResults.ResourceTypeMarginResults[resourceType].DirectSpecificMarginTotal,
                OverheadSpecificMargin = projectMarginResults.ResourceTypeMarginResults[resourceType].OverheadSpecificMarginTotal
            };
            // When the direct total without sell rates fails the IsNotNullOrZero check, no ratio
            // is computed, and the type folder's own percentage, say 0.1, is reported as it is.
            // The overhead percentage follows the same rule. Each Averaged flag turns true as soon
            // as one child folder other than the type folder has a percentage of that kind that
            // passes IsNotNullOrZero, whatever the totals are.
            return result;
        }
    }
}
