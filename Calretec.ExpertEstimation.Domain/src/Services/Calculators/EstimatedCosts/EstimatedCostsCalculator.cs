/*
 * Builds a project's estimated cost summary from direct and overhead cost schedule totals,
 * escalation, anticipated amounts, risks and opportunities and pre-margin adjustments. Calculate
 * works out the project-level totals first, then CalculateResourceTypeUsage fills the
 * per-resource-type entries of the result by walking each type's root folder and all of its
 * descendant folders. For each folder, totals are split between resources with and without sell
 * rates, using ResourceUsageCalculator for cost schedule usage and
 * EscalationTotalPerResourceFolderId for escalation. Finally the direct and overhead matrix item
 * and resource usage are added into the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.EstimatedCosts
{
    /// <summary>
    /// Holds no state; each call to Calculate builds its lookups afresh, so one instance can be
    /// reused.
    /// </summary>
    public class EstimatedCostsCalculator
    {
        public ProjectEstimatedCosts Calculate(decimal? directCostScheduleTotal, ResourceUsage directCostScheduleResourceUsage,
            MatrixItemUsage directCostScheduleMatrixItemUsage, decimal? directCostScheduleAnticipatedTotal, decimal? overheadCostScheduleTotal,
            ResourceUsage overheadCostScheduleResourceUsage, MatrixItemUsage overheadCostScheduleMatrixItemUsage, decimal? overheadCostScheduleAnticipatedTotal,
            CalculateResourceSellRateMode resourceSellRateMode, ICollection<IResourceFolder> categoryFolders, ICollection<IBaseResourceCalculationResult> resourceResults, 
            IRiskAndOpportunity[] riskAndOpportunities, IPremarginAdjustment[] premarginAdjustments, IDictionary<ResourceType, decimal?> directEscalation, 
            IDictionary<ResourceType, decimal?> overheadEscalation, IDictionary<Guid, IEscalationScheduleItemResult> directCostEscalationTotalsById,
            IDictionary<Guid, IEscalationScheduleItemResult> overheadCostEscalationTotalsById)
        {
            // Risk and opportunity amounts are grouped by resource type, and the project total is
            // the sum over those groups, so it is zero when the array is empty.
            IDictionary<ResourceType, decimal> riskAndOpportunitiesTypeCosts = riskAndOpportunities.GetTotalsByResourceType();
            decimal riskAndOpportunitiesTotal = riskAndOpportunitiesTypeCosts.Sum(kv => kv.Value);

            // Pre-margin adjustments are grouped and totalled the same way.
            IDictionary<ResourceType, decimal> premarginAdjustmentsTypeCosts = premarginAdjustments.GetTotalsByResourceType();
            decimal premarginAdjustmentsTotal = premarginAdjustmentsTypeCosts.Sum(kv => kv.Value);
            // A missing direct schedule total counts as zero, and each null escalation value below
            // is also treated as zero.
            decimal outputDirectTotal = directCostScheduleTotal ?? 0;
            decimal directEscalationTotal = directEscalation.Any() ? outputDirectTotal + directEscalation.Sum(de => de.Value ?? 0) : outputDirectTotal;
            decimal anticipatedDirectTotal = directCostScheduleAnticipatedTotal ?? 0;
            // Example: direct 1000, escalation {one type: 50, another: null} and anticipated 200
            // give 1000, 1050 and 1250 for the three direct totals.
            decimal totalDirectIncludingAnticipated = directEscalation.Any()
                                                          ? directEscalationTotal + anticipatedDirectTotal
                                                          : outputDirectTotal + anticipatedDirectTotal;

            // When the sell rate mode is None the overhead schedule total becomes zero, but
            // overhead escalation and the anticipated overhead total are still added on top of
            // that zero.
            decimal outputOverheadTotal = resourceSellRateMode == CalculateResourceSellRateMode.None
                                              ? 0
                                              : overheadCostScheduleTotal ?? 0;
            decimal overheadEscalationTotal = overheadEscalation.Any() ? outputOverheadTotal + overheadEscalation.Sum(de => de.Value ?? 0) : outputOverheadTotal;
            decimal anticipatedOverheadTotal = overheadCostScheduleAnticipatedTotal ?? 0;
            decimal totalOverheadIncludingAnticipated = overheadEscalation.Any()
                                                            ? overheadEscalationTotal + anticipatedOverheadTotal
                                                            : outputOverheadTotal + anticipatedOverheadTotal;

            var projectEstimatedCosts = new ProjectEstimatedCosts
            {
                DirectTotal = outputDirectTotal,
                DirectTotalIncludingEscalation = directEscalationTotal,
                DirectTotalIncludingAnticipated = totalDirectIncludingAnticipated,
                DirectAnticipatedTotal = anticipatedDirectTotal,
                OverheadTotal = outputOverheadTotal,
                OverheadTotalIncludingEscalation = overheadEscalationTotal,
                OverheadTotalIncludingAnticipated = totalOverheadIncludingAnticipated,
                OverheadAnticipatedTotal = anticipatedOverheadTotal,
                RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal,
                PremarginAdjustmentsTotal = premarginAdjustmentsTotal
            };

            // Fills projectEstimatedCosts.ResourceTypeCosts in place; that dictionary must already
            // hold an entry for every non-group resource type, because each entry is read by key
            // rather than added.
            CalculateResourceTypeUsage(resourceResults, directCostScheduleResourceUsage, overheadCostScheduleResourceUsage,
                categoryFolders, projectEstimatedCosts.ResourceTypeCosts, resourceSellRateMode, riskAndOpportunitiesTypeCosts,
                premarginAdjustmentsTypeCosts, directEscalation, overheadEscalation, directCostEscalationTotalsById, overheadCostEscalationTotalsById);

            const decimal multiplier = 1m;

            // The direct and overhead schedules' matrix item usage, then their resource usage, are
            // passed together to AddQuantities on the result's own usage objects with a factor of
            // 1.
            projectEstimatedCosts.MatrixItemUsage.AddQuantities(new[] { directCostScheduleMatrixItemUsage, overheadCostScheduleMatrixItemUsage }, 1, multiplier);
            projectEstimatedCosts.ResourceUsage.AddQuantities(new[] { directCostScheduleResourceUsage, overheadCostScheduleResourceUsage }, 1, false);

            return projectEstimatedCosts;
        }

        /// <summary>
        /// Returns the ids of resources whose result carries a per-unit margin for sell-rate use;
        /// in IgnoreSellRates mode the set is empty, so every resource then falls into the
        /// without-sell-rates escalation totals.
        /// </summary>
        private ISet<Guid> GetResourceIdsWithSellRates(IEnumerable<IBaseResourceCalculationResult> resourceResults, CalculateResourceSellRateMode resourceSellRateMode)
        {
            return resourceSellRateMode != CalculateResourceSellRateMode.IgnoreSellRates
                       ? new HashSet<Guid>(resourceResults.Where(r => r.MarginPerUnitIfUsingSellRate != null).Select(r => r.Id))
                       : new HashSet<Guid>();
        }

        /// <summary>
        /// Overwrites, for each non-group resource type, that type's folder totals, escalation
        /// totals and risk and pre-margin figures in resourceTypeCosts. Usage is dereferenced with
        /// the null-forgiving operator: direct usage is always passed on, and overhead usage
        /// whenever the mode is not None.
        /// </summary>
        private void CalculateResourceTypeUsage(ICollection<IBaseResourceCalculationResult> resourceResults,
            ResourceUsage? directResourceUsage,
            ResourceUsage? overheadResourceUsage,
            ICollection<IResourceFolder> categoryFolders, IDictionary<ResourceType, ResourceTypeEstimatedCosts> resourceTypeCosts,
            CalculateResourceSellRateMode resourceSellRateMode,
            IDictionary<ResourceType, decimal> riskAndOpportunitiesTypeCosts, IDictionary<ResourceType, decimal> premarginAdjustmentsTypeCosts,
            IDictionary<ResourceType, decimal?> directEscalation, IDictionary<ResourceType, decimal?> overheadEscalation,
            IDictionary<Guid, IEscalationScheduleItemResult> directCostEscalationTotalsById, IDictionary<Guid, IEscalationScheduleItemResult> overheadCostEscalationTotalsById)
        {
            // Built once from all resource results and reused for every resource type and folder.
            var resourceUsageCalculator = new ResourceUsageCalculator(resourceResults);
            ISet<Guid> resourceIdsWithSellRates = GetResourceIdsWithSellRates(resourceResults, resourceSellRateMode);
            // Maps each resource to the folder it sits in directly, so escalation is attributed to
            // exactly that folder and not to its ancestors.
            Dictionary<Guid, Guid> resourceFolderIdByResourceId = resourceResults.ToDictionaryWithCapacity(k => k.Id, v => v.FolderId);
            
            // Root folders are those with an empty parent id, keyed by name; ToDictionary throws
            // ArgumentException if two roots share a name.
            Dictionary<string, Guid> rootFolderIdByResourceType = categoryFolders.Where(rc => rc.ParentId == Guid.Empty).ToDictionary(k => k.Name, v => v.Id);

            foreach (ResourceType resourceType in CommonConstants.NonGroupResourceTypes)
            {
                // Each resource type needs a root folder whose name equals the enum value's name,
                // otherwise the indexer throws KeyNotFoundException.
                Guid resourceTypeCategoryId = rootFolderIdByResourceType[resourceType.ToString()];

                ICollection<Guid> typeCategoryIds = GetAllTypeCategories(categoryFolders, resourceTypeCategoryId);
                
                ResourceTypeEstimatedCosts resourceTypeEstimatedCost = resourceTypeCosts[resourceType];
                resourceTypeEstimatedCost.ResourceType = resourceType;
                // The direct with-sell-rates totals are computed in every mode, while the other
                // three usage totals below become null for every folder when the mode is None, so
                // those entries hold no value rather than zero.
                resourceTypeEstimatedCost.ResourceFolderDirectTotalsWithSellRates =
                    resourceUsageCalculator.TotalWithSellRatesPerCategory(typeCategoryIds, directResourceUsage!, resourceSellRateMode);

                resourceTypeEstimatedCost.ResourceFolderDirectTotalsWithoutSellRates = resourceSellRateMode != CalculateResourceSellRateMode.None
                                                                                           ? resourceUsageCalculator.TotalWithoutSellRatesPerCategory(
                                                                                               typeCategoryIds, directResourceUsage!, resourceSellRateMode)
                                                                                           : typeCategoryIds.ToDictionaryWithCapacity(k => k, _ => (decimal?)null);

                resourceTypeEstimatedCost.ResourceFolderOverheadTotalsWithSellRates = resourceSellRateMode != CalculateResourceSellRateMode.None
                                                                                          ? resourceUsageCalculator.TotalWithSellRatesPerCategory(
                                                                                              typeCategoryIds, overheadResourceUsage!, resourceSellRateMode)
                                                                                          : typeCategoryIds.ToDictionaryWithCapacity(k => k, _ => (decimal?)null);

                resourceTypeEstimatedCost.ResourceFolderOverheadTotalsWithoutSellRates = resourceSellRateMode != CalculateResourceSellRateMode.None
                                                                                            ? resourceUsageCalculator.TotalWithoutSellRatesPerCategory(
                                                                                                typeCategoryIds, overheadResourceUsage!, resourceSellRateMode)
                                                                                            : typeCategoryIds.ToDictionaryWithCapacity(k => k, _ => (decimal?)null);

                // The four escalation splits pair direct or overhead escalation results with the
                // sell-rate flag; for any folder the with and without totals cover disjoint sets
                // of resources.
                resourceTypeEstimatedCost.ResourceFolderDirectEscalationTotalsWithSellRates =
                    EscalationTotalPerResourceFolderId(typeCategoryIds, resourceIdsWithSellRates, resourceFolderIdByResourceId,
                                                       directCostEscalationTotalsById, calculateResourcesWithSellRates: true);

                resourceTypeEstimatedCost.ResourceFolderDirectEscalationTotalsWithoutSellRates =
                    EscalationTotalPerResourceFolderId(typeCategoryIds, resourceIdsWithSellRates, resourceFolderIdByResourceId,
                                                       directCostEscalationTotalsById, calculateResourcesWithSellRates: false);

                resourceTypeEstimatedCost.ResourceFolderOverheadEscalationTotalsWithSellRates =
                    EscalationTotalPerResourceFolderId(typeCategoryIds, resourceIdsWithSellRates, resourceFolderIdByResourceId,
                                                       overheadCostEscalationTotalsById, calculateResourcesWithSellRates: true);

                resourceTypeEstimatedCost.ResourceFolderOverheadEscalationTotalsWithoutSellRates =
                    EscalationTotalPerResourceFolderId(typeCategoryIds, resourceIdsWithSellRates, resourceFolderIdByResourceId,
                                                       overheadCostEscalationTotalsById, calculateResourcesWithSellRates: false);

                // These four dictionaries are read by key, so each must contain every non-group
                // resource type; the escalation values may be null.
                resourceTypeEstimatedCost.DirectEscalationTotal = directEscalation[resourceType];
                resourceTypeEstimatedCost.OverheadEscalationTotal = overheadEscalation[resourceType];
                resourceTypeEstimatedCost.RiskAndOpportunitiesTotal = riskAndOpportunitiesTypeCosts[resourceType];
                resourceTypeEstimatedCost.PremarginAdjustmentsTotal = premarginAdjustmentsTypeCosts[resourceType];
            }
        }

        /// <summary>
        /// Sums escalation per folder for the resources held directly in that folder whose
        /// membership in the sell-rate set equals calculateResourcesWithSellRates. A folder stays
        /// null when no matching resource has escalation entries in any item, which keeps no data
        /// apart from a real zero. Example: folder F holds R1 and R2; item A gives R1 {Jan: 10,
        /// Feb: 5} and item B gives R2 {Jan: 3}, so F gets 15 and then 18.
        /// </summary>
        private IDictionary<Guid, decimal?> EscalationTotalPerResourceFolderId(ICollection<Guid> typeCategoryIds,
                                                                               IEnumerable<Guid> resourceIdsWithSellRates,
                                                                               IDictionary<Guid, Guid> resourceFolderIdByResourceId,
                                                                               IDictionary<Guid, IEscalationScheduleItemResult> escalationResultsByItemId,
                                                                               bool calculateResourcesWithSellRates)
        {
            Dictionary<Guid, decimal?> result = typeCategoryIds.ToDictionaryWithCapacity(k => k, _ => (decimal?)null);

            foreach (Guid categoryId in typeCategoryIds)
            {
                // Scans every resource for each folder; resources in subfolders are left out here
                // and counted under their own folder id, which is also in typeCategoryIds.
                HashSet<Guid> resourcesOfInterest = resourceFolderIdByResourceId
                                                   .Where(r => r.Value == categoryId &&
                                                               resourceIdsWithSellRates.Contains(r.Key) == calculateResourcesWithSellRates)
                                                   .Select(r => r.Key)
                                                   .ToHashSet();
                
                // Only non-null, non-summation escalation items are used, since a null Value makes
                // the comparison with false fail; each element yielded is one resource's
                // escalation amounts keyed by date.
                foreach (Dictionary<DateTime, decimal> costScheduleItemEscalationTotalsByPeriod
                    in
                    escalationResultsByItemId.Where(i => i.Value?.IsSummation == false)
                                             .Select(g =>
                                                         g.Value.CostEstimateResourceEscalationValues.ResourceValuesPerDatePerId
                                                          .Where(kvp => resourcesOfInterest.Contains(kvp.Key))
                                                          .Select(kvp => kvp.Value))
                                             .SelectMany(kvp => kvp)
                                             .ToArray())
                {
                    // All dates are summed, so the folder total spans every period.
                    decimal periodTotal = costScheduleItemEscalationTotalsByPeriod.Values.Sum();
                    // Adding to null would keep the value null, so the first amount is assigned
                    // and later ones are added.
                    if (result[categoryId] != null)
                    {
                        result[categoryId] += periodTotal;
                    }
                    else
                    {
                        result[categoryId] = periodTotal;
                    }
                }
            }

            return result;

        }
        
        /// <summary>
        /// Returns the given folder id followed by all its descendants depth-first, each child
        /// directly followed by its own subtree, in the order of categoryFolders. Example: root R
        /// with children A and B, where A has child A1, gives [R, A, A1, B]. The given id is
        /// included even when no folder has it.
        /// </summary>
        private ICollection<Guid> GetAllTypeCategories(ICollection<IResourceFolder> categoryFolders, Guid categoryId)
        {
            List<Guid> resultCategoryIds = new() { categoryId };

            resultCategoryIds.AddRange(categoryFolders.Where(c => c.ParentId == categoryId)
                                                      .SelectMany(c => GetAllTypeCategories(categoryFolders, c.Id)));

            return resultCategoryIds;
        }
    }
}
