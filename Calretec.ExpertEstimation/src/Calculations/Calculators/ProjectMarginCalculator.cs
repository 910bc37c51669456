using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators.Margin;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Constants;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    /// <summary>
    /// A calculator that calculates the project cost margins for each resource type as well as the project as a whole
    /// </summary>
    public class ProjectMarginCalculator : IProjectMarginCalculator
    {
        private ResourceUsageCalculator _resourceUsageCalculator;
        private RegularMarginCalculator _regularMarginCalculator;
        private BasicContractValueCalculator _basicContractValueCalculator;

        /// <summary>
        /// Calculates the project cost margins for each resource type as well as the project as a whole
        /// </summary>
        /// <param name="projectEstimatedCosts">The project estimated costs</param>
        /// <param name="projectMarginSettings">The margin percentages to use for each of the resource types</param>
        /// <param name="baseResourceResults">All resources used throughout the project</param>
        /// <param name="resourceFolders">The list of all resource folders in the project</param>
        /// <param name="directScheduleResourceUsage">The resource usage across all schedule items within the Direct Schedule folder</param>
        /// <param name="overheadScheduleResourceUsage">The resource usage across all schedule items within the Overhead Schedule folder</param>
        /// <param name="provisionalSumTotal">The project provisional sum section total</param>
        /// <param name="resourceSellRateMode">The calculation approach in regard to resource sell rates</param>
        /// <param name="includeProvisionalSumsInContractValueMargin">This flag is only used for global margin type calculation. Indicates whether provisional sums will also be included in the contract value margin or not</param>
        /// <param name="projectMarginResults">The project margins calculation results</param>
        /// <param name="contributingDirectScheduleItemMargins">A dictionary of all direct schedule item ids that use schedule item specific margins (MarginType=extra/override)</param>
        /// <param name="contributingDirectScheduleItemTotals">The corresponding two-dimensional totals data for all direct schedule items that in contributingScheduleItemMargins</param>
        /// <param name="contributingOverheadScheduleItemMargins">A dictionary of all overhead schedule item ids that use schedule item specific margins (MarginType=extra/override)</param>
        /// <param name="contributingOverheadScheduleItemTotals">The corresponding two-dimensional totals data for all overhead schedule items that in contributingScheduleItemMargins</param>
        /// <param name="calculateContractValueMarginsAsOne">Indicates whether the contect value margins should be calculated together or not</param>
        /// <param name="calculateEscalationValue">Indicates whether the escalation values should also be returned or not</param>
        public void Calculate(IProjectEstimatedCosts projectEstimatedCosts,
                              IProjectMarginSettings projectMarginSettings,  
                              IReadOnlyCollection<IBaseResourceCalculationResult> baseResourceResults,
                              IReadOnlyCollection<IResourceFolder> resourceFolders,
                              IReadOnlyResourceUsage directScheduleResourceUsage,
                              IReadOnlyResourceUsage overheadScheduleResourceUsage,
                              decimal provisionalSumTotal,
                              CalculateResourceSellRateMode resourceSellRateMode,
                              bool includeProvisionalSumsInContractValueMargin,
                              IProjectMarginResults projectMarginResults,
                              IDictionary<Guid, IScheduleItemMarginSettigs> contributingDirectScheduleItemMargins,
                              IDictionary<Guid, IAccumulateResourceUsage> contributingDirectScheduleItemTotals,
                              IDictionary<Guid, IScheduleItemMarginSettigs> contributingOverheadScheduleItemMargins,
                              IDictionary<Guid, IAccumulateResourceUsage> contributingOverheadScheduleItemTotals,
                              bool calculateContractValueMarginsAsOne,
                              bool calculateEscalationValue)
        {
            // The helper calculators are created again on every call, because the usage calculator
            // is bound to this call's base resources. Concurrent calls on one instance would
            // overwrite each other's fields.
            _resourceUsageCalculator = new ResourceUsageCalculator(baseResourceResults);
            _regularMarginCalculator = new RegularMarginCalculator();
            _basicContractValueCalculator = new BasicContractValueCalculator();

            var fixedMarginAmount = projectMarginSettings.FixedMargin;
            // ProvisionalSumsMarginPercentage is applied as a fraction. A total of 50,000 at 0.1
            // gives a margin of 5,000.
            var provisionalSumMarginAmount = provisionalSumTotal * projectMarginSettings.ProvisionalSumsMarginPercentage;
            // An adjustment with a null amount counts as zero, and an empty list sums to zero.
            var postMarginAdjustmentTotal = projectMarginSettings.PostMarginAdjustments.Sum(a => a.Amount ?? decimal.Zero);

            // These totals cover only the override items. They feed the quantities passed to the
            // margin context below, not the folder margins.
            var directItemsSetAsOverride = contributingDirectScheduleItemMargins
                .Where(i => i.Value.MarginType == MarginType.OverrideMargin)
                .Select(i => i.Key)
                .ToArray();

            // Fetch the total of the direct schedule usages of the items whose margins are overridden
            var totalDirectResourceUsage = new ResourceUsage(
                contributingDirectScheduleItemTotals
                    .Where(i => directItemsSetAsOverride.Contains(i.Key))
                    .Select(i => i.Value.ResourceUsage),
                decimal.One, false);

            // Calc the main margin totals per type
            var totalDirectResourceTypeWithoutSellQuantities = _resourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(totalDirectResourceUsage, resourceSellRateMode);

            // The overhead override totals are built the same way as the direct ones, from the
            // overhead item dictionaries.
            var overheadItemsSetAsOverride = contributingOverheadScheduleItemMargins
                .Where(i => i.Value.MarginType == MarginType.OverrideMargin)
                .Select(i => i.Key)
                .ToArray();

            // Fetch the total of the overhead schedule usages of the items whose margins are overridden
            var totalOverheadResourceUsage = new ResourceUsage(
                contributingOverheadScheduleItemTotals
                    .Where(i => overheadItemsSetAsOverride.Contains(i.Key))
                    .Select(i => i.Value.ResourceUsage),
                decimal.One, false);

            // Calc the main margin totals per type
            var totalOverheadResourceTypeWithoutSellQuantities = _resourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(totalOverheadResourceUsage, resourceSellRateMode);

            // Only include resource usages that are in the "BaseResourceResults" in the direct resource usage (exlude explicitly sell rate holding items)
            var baseResourceResultsWithoutSellRates = baseResourceResults
                .Where(r => !r.MarginPerUnitIfUsingSellRate.HasValue)
                .ToDictionary(k => k.Id, v => v);

            // Each filtered usage is built once here, outside the per-type loop, so every resource
            // type reads the same reduced usage. The direct and overhead schedules are filtered
            // separately, each against its own override items.
            var filteredDirectScheduleResourceUsage = RemoveUsageWithoutSellRatesFromItemsWithMarginOverride(
                directScheduleResourceUsage,
                contributingDirectScheduleItemMargins,
                contributingDirectScheduleItemTotals,
                baseResourceResultsWithoutSellRates);

            var filteredOverheadScheduleResourceUsage = RemoveUsageWithoutSellRatesFromItemsWithMarginOverride(
                overheadScheduleResourceUsage,
                contributingOverheadScheduleItemMargins,
                contributingOverheadScheduleItemTotals,
                baseResourceResultsWithoutSellRates);

            // Calculate the individual margins for each resource type
            foreach (var type in CommonConstants.NonGroupResourceTypes)
            {
                // This is the type's share of the direct total without sell rates. It is used to
                // spread the fixed, provisional-sum and post-margin amounts across the types. When
                // that direct total is zero, a ratio of 0.2 is used instead of dividing by zero. A
                // null quotient becomes zero.
                var resourceTypeRatio = projectEstimatedCosts.DirectTotalFromResourcesWithoutSellRates.IsZero() ? 0.2m : (projectEstimatedCosts.ResourceTypeCosts[type].DirectTotalWithoutSellRates / projectEstimatedCosts.DirectTotalFromResourcesWithoutSellRates) ?? decimal.Zero;
                var resourceTypeMarginCalculationResult = projectMarginResults.ResourceTypeMarginResults[type];

                // In exclusive sell-rate mode these three spread amounts are never assigned here,
                // so they keep whatever the result object already held. For example, a fixed
                // margin of 10,000 at a ratio of 0.25 gives 2,500 for that type.
                if (resourceSellRateMode !=  CalculateResourceSellRateMode.ExclusivelySellRatesOnResources)
                {
                    resourceTypeMarginCalculationResult.FixedMargin = fixedMarginAmount * resourceTypeRatio;
                    resourceTypeMarginCalculationResult.ProvisionalSumsMargin = provisionalSumMarginAmount * resourceTypeRatio;
                    resourceTypeMarginCalculationResult.PostmarginAdjustment = postMarginAdjustmentTotal * resourceTypeRatio;
                }

                var directFolderMarginDictionary = _resourceUsageCalculator.TotalWithoutSellRatesPerCategory(projectEstimatedCosts.ResourceTypeCosts[type].ResourceFolderDirectTotalsWithoutSellRates.Keys, filteredDirectScheduleResourceUsage, resourceSellRateMode);
                var overheadFolderMarginDictionary = _resourceUsageCalculator.TotalWithoutSellRatesPerCategory(projectEstimatedCosts.ResourceTypeCosts[type].ResourceFolderOverheadTotalsWithoutSellRates.Keys, filteredOverheadScheduleResourceUsage, resourceSellRateMode);
                var directFolderEscalationMarginDictionary = projectEstimatedCosts.ResourceTypeCosts[type].ResourceFolderDirectEscalationTotalsWithoutSellRates;
                
                CalculateResourceTypeDirectMargins(
                    type,
                    resourceTypeMarginCalculationResult,
                    directFolderMarginDictionary,
                    resourceFolders,
                    filteredDirectScheduleResourceUsage,
                    resourceSellRateMode,
                    contributingDirectScheduleItemMargins,
                    contributingDirectScheduleItemTotals,
                    directFolderEscalationMarginDictionary,
                    calculateEscalationValue);

                var overheadFolderEscalationMarginDictionary = projectEstimatedCosts.ResourceTypeCosts[type].ResourceFolderOverheadEscalationTotalsWithoutSellRates;

                CalculateResourceTypeOverheadMargins(
                    type,
                    resourceTypeMarginCalculationResult,
                    overheadFolderMarginDictionary,
                    resourceFolders,
                    filteredOverheadScheduleResourceUsage,
                    resourceSellRateMode,
                    contributingOverheadScheduleItemMargins,
                    contributingOverheadScheduleItemTotals,
                    overheadFolderEscalationMarginDictionary,
                    calculateEscalationValue);

                // A null risk-and-opportunities total counts as zero, so the type's margin becomes
                // zero rather than null.
                var riskAndOpportunitiesTotal = projectEstimatedCosts.ResourceTypeCosts[type].RiskAndOpportunitiesTotal ?? decimal.Zero;

                projectMarginResults.ResourceTypeMarginResults[type].RiskAndOpportunitiesMargin =
                    riskAndOpportunitiesTotal * projectMarginSettings.ResourceTypeMargins[type].RiskOpportunitiesMarginPercentage;

                var premarginAdjustmentTotal = projectEstimatedCosts.ResourceTypeCosts[type].PremarginAdjustmentsTotal ?? decimal.Zero;

                projectMarginResults.ResourceTypeMarginResults[type].PremarginAdjustmentsMargin
                    = premarginAdjustmentTotal * projectMarginSettings.ResourceTypeMargins[type].PremarginAdjustmentsMarginPercentage;
            }

            // The basic contract value is calculated after the per-type loop, because it reads the
            // margins just written into projectMarginResults.
            projectMarginResults.BasicContractValue =
                _basicContractValueCalculator.CalculateValue(
                    projectEstimatedCosts.Total,
                    projectMarginResults,
                    projectMarginSettings.FixedMargin,
                    provisionalSumTotal,
                    includeProvisionalSumsInContractValueMargin);

            // Calculate the cost price and direct totals
            var directTotalWithoutSellQuantities = totalDirectResourceTypeWithoutSellQuantities.Values.Sum();
            var overheadTotalWithoutSellQuantities = totalOverheadResourceTypeWithoutSellQuantities.Values.Sum();
            var totalTotalWithoutSellQuantities = directTotalWithoutSellQuantities + overheadTotalWithoutSellQuantities;
            // Only enabled margins reach the regular margin calculator. Disabled margins produce
            // no result entries at all.
            var activeMargins = projectMarginSettings.Margins.Where(item => item.Enabled).ToArray();

            var marginCalculatorContext = new RegularMarginCalculatorContext(
                projectEstimatedCosts.TotalWithoutSell,
                projectEstimatedCosts.DirectTotalFromResourcesWithoutSellRates,
                projectEstimatedCosts.OverheadTotalFromResourcesWithoutSellRates,
                projectEstimatedCosts.RiskAndOpportunitiesTotal,
                projectEstimatedCosts.PremarginAdjustmentsTotal,
                totalTotalWithoutSellQuantities.GetValueOrDefault(),
                directTotalWithoutSellQuantities.GetValueOrDefault(),
                overheadTotalWithoutSellQuantities.GetValueOrDefault(),
                projectEstimatedCosts.TotalEscalation,
                projectEstimatedCosts.DirectEscalationTotal,
                projectEstimatedCosts.OverheadEscalationTotal,
                projectMarginResults.BasicContractValue,
                activeMargins);

            // Calculate the margins for each of the resource types
            IDictionary<Guid, RegularMarginCalculatorResult> calculatedMargins;

            // The flag only chooses whether the contract value margins are combined or calculated
            // one by one. Both paths return results keyed by margin id.
            if (calculateContractValueMarginsAsOne)
                calculatedMargins = _regularMarginCalculator .CombineContractValueMargins(marginCalculatorContext);

            else
                calculatedMargins = _regularMarginCalculator.IndividuallyCalculateContractValueMargins(marginCalculatorContext);

            foreach (var resourceType in projectMarginResults.ResourceTypeMarginResults)
            {
                // This weighting splits each project-level margin result across the resource
                // types. It is normally the type's share of the total without sell rates. It falls
                // back to the share of the total with sell rates when that is zero, and to an even
                // split when both are zero. For example, a type total of 30,000 out of 120,000
                // gives a weighting of 0.25.
                var weighting =
                    projectEstimatedCosts.TotalWithoutSell.IsZero()
                        ? projectEstimatedCosts.TotalWithSell.IsZero()
                            ? decimal.One / CommonConstants.NonGroupResourceTypes.Length
                            : projectEstimatedCosts.ResourceTypeCosts[resourceType.Key].TotalWithSellRates / projectEstimatedCosts.TotalWithSell
                        : projectEstimatedCosts.ResourceTypeCosts[resourceType.Key].TotalWithoutSellRates / projectEstimatedCosts.TotalWithoutSell;

                // Each resource type gets its own dictionary of weighted copies of the same
                // calculated margins.
                var marginCalculationResults = new Dictionary<Guid, IProjectMarginCalculationResult>(calculatedMargins.Count);

                foreach (var margin in calculatedMargins)
                {
                    var value = CalculatedEntities.ProjectMarginCalculationResult.CreateFromCalculation(margin.Key, margin.Value, weighting);
                    marginCalculationResults.Add(value.Id, value);
                }

                resourceType.Value.MarginCalculationResults = marginCalculationResults;
            }

            // The project totals must follow the margin weighting above, because MarginTotal and
            // PostmarginAdjustment are read from the results that were just filled.
            projectMarginResults.ProjectTotal = projectEstimatedCosts.Total + provisionalSumTotal + projectMarginResults.MarginTotal + projectMarginResults.PostmarginAdjustment;
            projectMarginResults.ProjectTotalWithEscalation = projectEstimatedCosts.TotalIncludingEscalation + provisionalSumTotal + projectMarginResults.MarginTotal + projectMarginResults.PostmarginAdjustment;

            projectMarginResults.ProjectTotalWithAnticipated = projectEstimatedCosts.TotalIncludingAnticipated + provisionalSumTotal + projectMarginResults.MarginTotal + projectMarginResults.PostmarginAdjustment;
            projectMarginResults.ProjectTotalWithAnticipatedAndEscalation = projectEstimatedCosts.TotalIncludingAnticipated + provisionalSumTotal + projectEstimatedCosts.TotalEscalation + projectMarginResults.MarginTotal + projectMarginResults.PostmarginAdjustment;

            // TaxPercentage is applied as a fraction to the total without anticipated costs. A
            // total of 200,000 at 0.2 gives 40,000.
            projectMarginResults.TaxAmount = projectMarginResults.ProjectTotal * projectMarginSettings.TaxPercentage;
            projectMarginResults.TaxAmountWithEscalation = projectMarginResults.ProjectTotalWithEscalation * projectMarginSettings.TaxPercentage;
        }

        /// <summary>
        /// Removes the usage of resources that do not use sell rates from any items whose margins are overridden
        /// </summary>
        /// <param name="scheduleResourceUsage">The total resource usage (including sell rate holders).  This is the base resource usage to modify.</param>
        /// <param name="contributingScheduleItemMargins">The margin settings per schedule item</param>
        /// <param name="contributingScheduleItemTotals">The resource usage totals per schedule item</param>
        /// <param name="baseResourcesWithoutSellRates">The list of resources that do not use sell rates to affect the calculations</param>
        /// <returns>The resource usage that excludes the usage of resources without sell rates, but only for schedule items whose margins are overridden</returns>
        private ResourceUsage RemoveUsageWithoutSellRatesFromItemsWithMarginOverride(
            IReadOnlyResourceUsage scheduleResourceUsage,
            IDictionary<Guid, IScheduleItemMarginSettigs> contributingScheduleItemMargins,
            IDictionary<Guid, IAccumulateResourceUsage> contributingScheduleItemTotals,
            IDictionary<Guid, IBaseResourceCalculationResult> baseResourcesWithoutSellRates)
        {
            // Configure a base resource usage (the return value from this function)  - initial quantity for this will be 1 (and therefore will remain unmodified unless items are overriden)
            var filteredResourceUsage = new ResourceUsage(
                new[]
                {
                    scheduleResourceUsage
                },
                decimal.One, false);

            var itemsSetAsOverride = contributingScheduleItemMargins
                .Where(i => i.Value.MarginType == MarginType.OverrideMargin)
                .Select(i => i.Key)
                .ToArray();

            // Find the resource usage of all items whose margins are overridden
            var overriddenContributingScheduleItemTotals = new ResourceUsage(
                contributingScheduleItemTotals
                    .Where(i => itemsSetAsOverride.Contains(i.Key))
                    .Select(i => i.Value.ResourceUsage),
                decimal.One, false);

            // Of the overridden items' usage, keep only the resources that do not use sell rates
            var allWithoutSellRatesResourceUsages = new ResourceUsage(
                overriddenContributingScheduleItemTotals.ResourceQuantities
                    .Where(rq => baseResourcesWithoutSellRates.ContainsKey(rq.Key))
                    .ToDictionary(k => k.Key, v => v.Value)
                    .Select(kvp => new ResourceUsage(
                        new[] { baseResourcesWithoutSellRates[kvp.Key].ResourceUsage },
                        kvp.Value, false))
                    .ToArray(),
                decimal.One, false);

            // Subtracting with a factor of minus one takes the overridden items' usage of
            // resources without sell rates out of the schedule total. This keeps those resources
            // from also taking the folder margin, because the item-specific override margin
            // already prices them. Resources with sell rates stay in the total.
            filteredResourceUsage.AddQuantities(
                new[] { allWithoutSellRatesResourceUsages },
                decimal.MinusOne, false);

            return filteredResourceUsage;
        }

        private void CalculateResourceTypeDirectMargins(
            ResourceType resourceType,
            IResourceTypeMarginCalculationResult resourceTypeMarginCalculationResult,
            IDictionary<Guid, decimal?> resourceTypeFolderCosts,
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            ResourceUsage directScheduleResourceUsage,
            CalculateResourceSellRateMode resourceSellRateMode,
            IDictionary<Guid, IScheduleItemMarginSettigs> contributingDirectScheduleItemMargins,
            IDictionary<Guid, IAccumulateResourceUsage> contributingDirectScheduleItemTotals,
            IDictionary<Guid, decimal?> resourceFolderEscalationTotals,
            bool calculateEscalationValue)
        {
            // The type's root folder is the top-level folder whose name equals the enum name. If
            // no such folder exists, First throws.
            var resourceTypeFolderId = resourceFolders.Where(rc => rc.ParentId == Guid.Empty).First(f => f.Name == resourceType.ToString()).Id;

            // Calculate the direct Margin Total Without Sell Rates for each resource folder in the resource type
            resourceTypeMarginCalculationResult.ResourceFolderDirectMarginTotalsWithoutSellRates =
                CalculateResourceFolderMargins(
                    resourceTypeFolderCosts,
                    resourceFolders,
                    resourceTypeFolderId,
                    f => f.DirectMarginPercentage);

            // Escalation margins are only assigned when requested. Otherwise the result keeps
            // whatever it already held.
            if (calculateEscalationValue)
            {
                resourceTypeMarginCalculationResult.ResourceFolderDirectEscalationMarginTotalsWithoutSellRates =
                    CalculateResourceFolderEscalationMargins(
                        resourceFolders,
                        resourceFolderEscalationTotals,
                    f => f.DirectEscalationMarginPercentage);
            }

            // Overwrite the direct resource type margin total with the one calculated after removing any usage of the sell rate holder resources (earlier values don't contain up to date values)
            resourceTypeMarginCalculationResult.DirectMarginTotalWithSellRates = _resourceUsageCalculator.GetBaseResourceTypeMarginTotalWithSellRates(resourceType, directScheduleResourceUsage, resourceSellRateMode);

            // Calculate the margins for the items that have overridden the margins
            resourceTypeMarginCalculationResult.DirectItemsOverrideMargin =
                CalculateItemSpecificMargin(
                    resourceType, 
                    resourceSellRateMode, 
                    contributingDirectScheduleItemMargins, 
                    contributingDirectScheduleItemTotals, 
                    m => m.MarginType == MarginType.OverrideMargin);

            // Calculate the margins for the items that have extra margin value based on the margins
            resourceTypeMarginCalculationResult.DirectItemsExtraMargin =
                CalculateItemSpecificMargin(
                    resourceType, 
                    resourceSellRateMode, 
                    contributingDirectScheduleItemMargins,
                    contributingDirectScheduleItemTotals,
                    m => m.MarginType == MarginType.ExtraMargin); 
        }

        /// <summary>
        /// Unlike the folder margins, this covers every top-level folder, not only this resource
        /// type's folder. So each type's result holds entries for the whole tree.
        /// </summary>
        private IDictionary<Guid, decimal?> CalculateResourceFolderEscalationMargins(
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            IDictionary<Guid, decimal?> resourceFolderEscalationTotals,
            Func<IResourceFolder, decimal?> escalationMarginProperty)
        {
            var calculatedEscalationMarginTotals = new Dictionary<Guid, decimal?>();

            CalculateSubFolderEscalationMarginTotals(
                Guid.Empty, 
                resourceFolders,
                resourceFolderEscalationTotals,
                calculatedEscalationMarginTotals,
                escalationMarginProperty);

            return calculatedEscalationMarginTotals;
        }

        /// <summary>
        /// Walks the folder tree depth-first from the given parent. It fills calculatedMarginTotals
        /// in place, and is called with Guid.Empty to start at the top-level folders.
        /// </summary>
        private void CalculateSubFolderEscalationMarginTotals(
            Guid parentFolderId,
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            IDictionary<Guid, decimal?> resourceFolderEscalationTotals,
            IDictionary<Guid, decimal?> calculatedMarginTotals,
            Func<IResourceFolder, decimal?> escalationMarginProperty)
        {
            var childResourceFolders = resourceFolders.Where(f => f.ParentId == parentFolderId).ToArray();

            foreach (var folder in childResourceFolders)
            {
                // Group folders are skipped together with their whole subtree, because the
                // recursion below is never reached for them.
                if (folder.Name == ResourceType.Group.ToDescription())
                    continue;

                var folderEscalationTotal = resourceFolderEscalationTotals.GetValueOrDefault(folder.Id);

                // Every visited folder gets an entry, even one with no escalation, so the result
                // holds a key for each non-group folder. Null means no escalation margin.
                calculatedMarginTotals[folder.Id] = null;

                // The margin is taken only when there is a non-zero escalation total. The
                // percentage may come from an ancestor folder, and it may still be null if no
                // folder in the chain sets one.
                if (!folderEscalationTotal.IsNullOrZero())
                {
                    calculatedMarginTotals[folder.Id] = folderEscalationTotal * LocateResourceFolderEscalationMarginOption(folder, resourceFolders, escalationMarginProperty);
                }

                CalculateSubFolderEscalationMarginTotals(
                    folder.Id,
                    resourceFolders,
                    resourceFolderEscalationTotals,
                    calculatedMarginTotals,
                    escalationMarginProperty);
            }
        }

        /// <summary>
        /// Climbs from the folder toward the root and returns the first non-null escalation
        /// percentage. It returns null when the chain ends or the parent is not in the list.
        /// </summary>
        private decimal? LocateResourceFolderEscalationMarginOption(
            IResourceFolder folder,
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            Func<IResourceFolder, decimal?> escalationMarginProperty)
        {
            // If this item is null, then we have gone too far up the chain.  If
            // reached, then the parent chain bottomed out without finding a margin percentage 
            if (folder == null)
            {
                return null;
            }

            var folderEscalationMarginPercentage = escalationMarginProperty(folder);

            if (folderEscalationMarginPercentage != null)
            {
                return folderEscalationMarginPercentage;
            }

            // A top-level folder with no percentage of its own ends the search without a value.
            if (folder.ParentId == Guid.Empty)
            {
                return null;
            }

            var parentFolder = resourceFolders.FirstOrDefault(f => f.Id == folder.ParentId);

            return LocateResourceFolderEscalationMarginOption(parentFolder, resourceFolders, escalationMarginProperty);
        }

        /// <summary>
        /// Computes the item-specific margin per schedule item for one resource type, limited to
        /// the margin type chosen by the predicate. The result is keyed by schedule item id.
        /// </summary>
        private IDictionary<Guid, ISpecificMarginCalculationResult> CalculateItemSpecificMargin(
            ResourceType type,
            CalculateResourceSellRateMode resourceSellRateMode,
            IDictionary<Guid, IScheduleItemMarginSettigs> marginSettingsPerItemId,
            IDictionary<Guid, IAccumulateResourceUsage> resUsagePerItemId,
            Func<IScheduleItemMarginSettigs, bool> appliedMarginType)
        {
            // Only items that have both margin settings and a usage total are used. Items with
            // settings but no totals are silently left out.
            var relevantMarginEntries = marginSettingsPerItemId.Where(i => resUsagePerItemId.ContainsKey(i.Key) && appliedMarginType(i.Value));
            var result = new Dictionary<Guid, ISpecificMarginCalculationResult>();
            
            foreach (var marginEntry in relevantMarginEntries)
            {
                // A zero margin still produces an entry, so every matching item appears in the
                // result. This also skips the resource usage lookup for that item.
                if (marginEntry.Value.MarginValue == decimal.Zero)
                {
                    result.Add(marginEntry.Key, new Calculations.CalculatedEntities.SpecificMarginCalculationResult(marginEntry.Value.ApplyToItemType, decimal.Zero));
                    continue;
                }

                var itemWithoutSellRateTotal = _resourceUsageCalculator.GetBaseResourceTypeDirectTotalWithoutSellRates(type, resUsagePerItemId[marginEntry.Key].ResourceUsage, resourceSellRateMode) ?? decimal.Zero;
                // MarginValue is a percentage, so it is divided by 100. An item total of 2,000
                // with a MarginValue of 15 gives a margin of 300. The project-level percentages
                // elsewhere are multiplied in directly, without this division.
                var margin = new Calculations.CalculatedEntities.SpecificMarginCalculationResult(marginEntry.Value.ApplyToItemType, itemWithoutSellRateTotal * (marginEntry.Value.MarginValue / new decimal(100)));

                result.Add(marginEntry.Key, margin);
            }

            return result;
        }

        private void CalculateResourceTypeOverheadMargins(
            ResourceType resourceType,
            IResourceTypeMarginCalculationResult resourceTypeMarginCalculationResult,
            IDictionary<Guid, decimal?> resourceTypeFolderCosts,
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            ResourceUsage overheadScheduleResourceUsage,
            CalculateResourceSellRateMode resourceSellRateMode,
            IDictionary<Guid, IScheduleItemMarginSettigs> contributingOverheadScheduleItemMargins,
            IDictionary<Guid, IAccumulateResourceUsage> contributingOverheadScheduleItemTotals,
            IDictionary<Guid, decimal?> resourceFolderEscalationTotals,
            bool calculateEscalationValue)
        {
            // The root folder is looked up the same way as for the direct margins. It throws when
            // no top-level folder is named after the type.
            var resourceTypeFolderId = resourceFolders.Where(rc => rc.ParentId == Guid.Empty).First(f => f.Name == resourceType.ToString()).Id;

            // Calculate the Overhead Margin Total Without Sell Rates for each resource folder in the resource type
            resourceTypeMarginCalculationResult.ResourceFolderOverheadMarginTotalsWithoutSellRates =
                CalculateResourceFolderMargins(
                    resourceTypeFolderCosts,
                    resourceFolders,
                    resourceTypeFolderId,
                    f => f.OverheadMarginPercentage);

            if (calculateEscalationValue)
            {
                resourceTypeMarginCalculationResult.ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates =
                    CalculateResourceFolderEscalationMargins(
                        resourceFolders,
                        resourceFolderEscalationTotals,
                        f => f.OverheadEscalationMarginPercentage);
            }

            // Overwrite the overhead resource type margin total with the one calculated after removing any usage of the sell rate holder resources (earlier values don't contain up to date values)
            resourceTypeMarginCalculationResult.OverheadMarginTotalWithSellRates = resourceSellRateMode != CalculateResourceSellRateMode.ExclusivelySellRatesOnResources
                ? _resourceUsageCalculator.GetBaseResourceTypeMarginTotalWithSellRates(resourceType, overheadScheduleResourceUsage, resourceSellRateMode)
                : null;

            // Calculate the margins for the items that have overridden the margins
            resourceTypeMarginCalculationResult.OverheadItemsOverrideMargin =
                CalculateItemSpecificMargin(
                    resourceType, 
                    resourceSellRateMode, 
                    contributingOverheadScheduleItemMargins,
                    contributingOverheadScheduleItemTotals, 
                    m => m.MarginType == MarginType.OverrideMargin);

            // Calculate the margins for the items that have extra margin value based on the margins
            resourceTypeMarginCalculationResult.OverheadItemsExtraMargin = 
                CalculateItemSpecificMargin(
                    resourceType,
                    resourceSellRateMode, 
                    contributingOverheadScheduleItemMargins,
                    contributingOverheadScheduleItemTotals,
                    m => m.MarginType == MarginType.ExtraMargin);
        }

        /// <summary>
        /// Only folders that have a cost entry and lie inside the type's folder tree get a margin.
        /// The margin is cost times percentage, and it is null when either value is missing. For
        /// example, a cost of 8,000 at 0.1 gives 800.
        /// </summary>
        private static IDictionary<Guid, decimal?> CalculateResourceFolderMargins(
            IDictionary<Guid, decimal?> resourceFolderCosts,
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            Guid resourceTypeFolderId,
            Func<IResourceFolder, decimal?> resourceFolderMarginProperty)
        {
            var folderMarginsPerId = GetAllTypeFolderMargins(resourceFolders, resourceTypeFolderId, resourceFolderMarginProperty);

            return resourceFolderCosts
                .Where(f => folderMarginsPerId.ContainsKey(f.Key))
                .ToDictionary(k => k.Key, v =>
                {
                    var value = v.Value;
                    var marginPercent = folderMarginsPerId[v.Key];

                    // Null is kept rather than turned into zero, so a folder with no percentage
                    // stays apart from one with a zero margin.
                    return value.HasValue && marginPercent.HasValue ? value * marginPercent : null;
                });
        }

        /// <summary>
        /// Returns the effective margin percentage for a folder and all its descendants. A folder's
        /// own value wins, otherwise the nearest ancestor's value is used. It returns null when the
        /// folder id is not in the list.
        /// </summary>
        private static IDictionary<Guid, decimal?> GetAllTypeFolderMargins(
            IReadOnlyCollection<IResourceFolder> resourceFolders,
            Guid folderId,
            Func<IResourceFolder, decimal?> marginProperty,
            decimal? parentMarginPercentage = default)
        {
            var result = new Dictionary<Guid, decimal?>();

            var resourceFolder = resourceFolders.FirstOrDefault(f => f.Id == folderId);

            if (resourceFolder == null)
                return null;

            // Load this items margin percentage
            var marginPercentage = marginProperty(resourceFolder) ?? parentMarginPercentage;

            // The current folder is recorded before its children, and its effective percentage is
            // passed down so that children without a value inherit it.
            result.Add(folderId, marginPercentage);

            // For the value before locating any child folders as the current folder's margin overrides the parents
            foreach (var folder in resourceFolders.Where(f => f.ParentId == folderId))
            {
                // AddRange is given null when a child is missing from the list. Duplicate folder
                // ids in the tree would collide here.
                result.AddRange(GetAllTypeFolderMargins(resourceFolders, folder.Id, marginProperty, marginPercentage));
            }
            
            return result;
        }
    }
}
