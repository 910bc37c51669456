/*
 * Builds the per-resource-type spread pools for a project estimate, then moves pool value away
 * from resource types that have no direct total to spread it over. GenerateSpreadPools works out
 * the resource usage that overhead and hidden items already allocate to specific direct items. It
 * fills the direct, hidden-item, overhead, margin and adjustment pools according to the sell-rate
 * mode and records which direct totals are excluded from each kind of spread. It stores the result
 * on context.Pools. DistributeNonSpreadableResourceTypes reads context.Pools, so it must run after
 * GenerateSpreadPools. Both methods add project messages to the context, and GenerateSpreadPools
 * also removes entries from the margin dictionaries it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
   /// <summary>
   /// Implements both the pool-generation and the non-spreadable redistribution steps of the spread
   /// calculation, and keeps no state between calls: all input and output goes through the
   /// SpreadCalculatorContext.
   /// </summary>
   public class SpreadPoolsCalculator : ISpreadPoolsCalculator, ICalculateSpreadComponents
   {
      /// <summary>
      ///    Generate the spread pools needed to be allocated.
      /// </summary>
      /// <param name="context">Spread calculator context to be used to generate group item pools.</param>
      /// <param name="extraMarginByItemId">Extra margin to be added to the margin pool for specific direct cost schedule items.</param>
      /// <param name="overrideMarginByItemId">Override margin to be added to the margin pool for specific direct cost schedule items.</param>
      public void GenerateSpreadPools(SpreadCalculatorContext context,
         IDictionary<Guid, Dictionary<Enums.ResourceType, decimal?>> extraMarginByItemId,
         IDictionary<Guid, Dictionary<Enums.ResourceType, decimal?>> overrideMarginByItemId)
      {
         // One calculator is shared by every total below, so all of them are based on the same
         // base resource calculation results.
         var resourceUsageCalc = new ResourceUsageCalculator(context.BaseResourceCalculationResults);
         // Resource usage that overhead items already allocate to specific direct items receiving
         // overhead spread. It is later subtracted from the overhead unit totals and used to fill
         // the overhead specific-allocation pool.
         var totalAllocatedOverheadProjectResourceUsage =
            this.CalculateTotalAllocatedResourceUsage(context,
               i => i.OverheadCostScheduleItems,
               i => i.OverheadCostScheduleItemCalculationResults,
               i => i.ReceivesOverheadSpread);
         // Same as the overhead figure but for hidden items, limited to direct items that receive
         // hidden-item spread.
         var totalAllocatedHiddenProjectResourceUsage =
            this.CalculateTotalAllocatedResourceUsage(context,
               i => i.HiddenItems,
               i => i.HiddenItemResults,
               i => i.ReceivesHiddenItemSpread);
         // The direct and margin totals of the hidden-item allocations feed the hidden-item
         // specific-allocation pool in both the IgnoreSellRates and default branches.
         var directResourceTypeTotals =
            resourceUsageCalc.GetBaseResourceTypeDirectTotals(totalAllocatedHiddenProjectResourceUsage);
         var directResourceTypeMarginTotals =
            resourceUsageCalc.GetBaseResourceTypeMarginTotalsWithSellRates(totalAllocatedHiddenProjectResourceUsage,
               context.SpreadCalculatorSettings.CalculateResourceSellRateType);
         // Direct and margin totals of the overhead allocations, used to fill the overhead
         // specific-allocation pool.
         var directResourceTypeTotalsExcludingOverheadAllocations =
            resourceUsageCalc.GetBaseResourceTypeDirectTotals(totalAllocatedOverheadProjectResourceUsage);
         var directResourceTypeMarginTotalsExcludingOverheadAllocations =
            resourceUsageCalc.GetBaseResourceTypeMarginTotalsWithSellRates(totalAllocatedOverheadProjectResourceUsage,
               context.SpreadCalculatorSettings.CalculateResourceSellRateType);
         // Only top-level overhead items count: no effective parent, contributing, and not
         // excluded from the project. Taking only roots keeps child totals from being counted
         // twice if a parent's result already includes them.
         var validTopLevelOverheadItems = context
            .OverheadCostScheduleItems
            .Where(i =>
               i.EffectiveParentId == Guid.Empty &&
               i.IsContributingItem &&
               !i.ExcludedFromProject)
            .Select(i => i.Id)
            .ToHashSet();
         // Combined usage of those top-level overhead items. Subtracting the allocated overhead
         // usage from it gives the overhead pool's unit totals.
         var overheadProjectResourceUsage = new ResourceUsage(
            context
               .OverheadCostScheduleItemCalculationResults
               .Where(i =>
                  validTopLevelOverheadItems.Contains(i.Id))
               .Select(i => i.ResourceUsage)
               .ToArray());
         // Unlike the overhead usage, every hidden item result is included here, with no top-level
         // or exclusion filter.
         var hiddenItemAndElementProjectResourceUsage =
            new ResourceUsage(
               context.HiddenItemResults.Select(r => r.ResourceUsage));
         // The hidden totals are split three ways: the part without sell rates, the part with sell
         // rates, and the full total. Each is taken off a different direct pool depending on the
         // sell-rate mode.
         var directResourceTypeTotalsAfterAllocations =
            resourceUsageCalc.GetBaseResourceTypeDirectTotalsWithoutSellRates(hiddenItemAndElementProjectResourceUsage,
               context.SpreadCalculatorSettings.CalculateResourceSellRateType);
         var hiddenDirectTotalFromResourcesWithSellRates =
            resourceUsageCalc.GetBaseResourceTypeDirectTotalsWithSellRates(hiddenItemAndElementProjectResourceUsage,
               context.SpreadCalculatorSettings.CalculateResourceSellRateType);
         var directResourceTypeTotalsAfterAllocationsForHiddenItems =
            resourceUsageCalc.GetBaseResourceTypeDirectTotals(hiddenItemAndElementProjectResourceUsage);
         // The pools start empty, and every figure below is added or removed per resource type.
         // Which pools are filled depends on the project's sell-rate mode.
         var spreadPools = new SpreadPools();
         switch (context.SpreadCalculatorSettings.CalculateResourceSellRateType)
         {
            //Allocate pool resources without sell rates (total is added to resourcesWithSellRates pool below)
            case Enums.CalculateResourceSellRateMode.IgnoreSellRates:
            {
               // Starts the without-sell-rates direct pool from the project's direct totals
               // without sell rates. It then removes the hidden items' without-sell-rates part so
               // hidden value is not spread twice, for example 1000 direct less 200 hidden leaves
               // 800.
               var resultWithoutSellRates = context.ProjectEstimatedCosts.ResourceTypeCosts
                  .ToDictionary(k => k.Key, r => r.Value.DirectTotalWithoutSellRates);
               spreadPools.Direct.ResourcesWithoutSellRates.AddResourceTypeValueToPool(resultWithoutSellRates);
               spreadPools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(
                  directResourceTypeTotalsAfterAllocations);
               
               // Allocate the pools with WithSellRates resources to the appropriate pools as now we have the full total of resource values for allocation.
               AllocatePoolValueForResourcesWithSellRates(spreadPools, context.ProjectEstimatedCosts.ResourceTypeCosts,
                  hiddenDirectTotalFromResourcesWithSellRates);
               // Deal with items that should still receive extra resource totals from the with sell rates pool of resources.
               CalculateItemTotalsRemovedFromPools(context, resourceUsageCalc, spreadPools.Direct,
                  context.DirectCostScheduleItems, context.DirectCostScheduleItemCalculationResults,
                  context.SpreadGroupItems);

               // In this mode the hidden-item pool carries the hidden items' margin with sell
               // rates as well as their direct totals.
               var directResourceTypeMarginTotalsForHiddenItems =
                  resourceUsageCalc.GetBaseResourceTypeMarginTotalsWithSellRates(
                     hiddenItemAndElementProjectResourceUsage,
                     context.SpreadCalculatorSettings.CalculateResourceSellRateType);

               // add base resource allocations from known pools after sell rates have been applied and distributed to appropriate pools already
               spreadPools.HiddenItem.Pool.AddResourceTypeValueToPool(directResourceTypeTotalsAfterAllocationsForHiddenItems);
               spreadPools.HiddenItem.Pool.AddResourceTypeValueToPool(
                  directResourceTypeMarginTotalsForHiddenItems);
               // Unit totals for the hidden pool are the hidden usage minus the usage hidden items
               // already allocated specifically. For example, 10 hours of hidden labour with 4
               // allocated leaves 6 hours to spread.
               spreadPools.HiddenItem.PoolUnitsPerResourceType = resourceUsageCalc
                  .UnitsPerResourceType(
                     this.CreateResourceUsageExcludingAllocations(hiddenItemAndElementProjectResourceUsage,
                        totalAllocatedHiddenProjectResourceUsage)).AsReadOnly();
               // The specific-allocation pool holds what hidden items already send to named direct
               // items, kept apart from the general hidden pool.
               spreadPools.HiddenItem.SpecificAllocationPool.AddResourceTypeValueToPool(directResourceTypeTotals);
               spreadPools.HiddenItem.SpecificAllocationPool.AddResourceTypeValueToPool(directResourceTypeMarginTotals);

               // For sell rates where the total sell value was used the project resource values
               // will already be allocated to the with sell pool so ensure the percentage allocations are not applied again here.
               var extraMarginByResourceType = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?)v.Value.TotalMargin);
               var resultDirectAllocationsWithSellRates = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?)v.Value.DirectMarginTotalWithSellRates);
               var resultOverheadAllocationsWithSellRates = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?)v.Value.OverheadMarginTotalWithSellRates);
               
               spreadPools.Margin.AddResourceTypeValueToPool(extraMarginByResourceType);
               spreadPools.Margin.RemoveResourceTypeValueFromPool(resultDirectAllocationsWithSellRates);
               spreadPools.Margin.RemoveResourceTypeValueFromPool(resultOverheadAllocationsWithSellRates);
               // Adds the item-level specific extra and override margins on top.
               // AddSpecificMarginForProject does nothing when the margin results are null.
               this.AddSpecificMarginForProject(spreadPools.Margin, context.ProjectMarginResults);

               // The overhead pool holds the overhead totals plus the overhead margin with sell
               // rates, which was just removed from the margin pool.
               var directOverheadTotal =
                  context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.OverheadTotal);
               var resultOverheadMarginWithSellRates = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?)v.Value.OverheadMarginTotalWithSellRates);
               
               spreadPools.Overhead.Pool.AddResourceTypeValueToPool(directOverheadTotal);
               spreadPools.Overhead.Pool.AddResourceTypeValueToPool(resultOverheadMarginWithSellRates);
               // Overhead unit totals exclude the usage overhead items already allocated
               // specifically, in the same way as the hidden pool.
               spreadPools.Overhead.PoolUnitsPerResourceType = resourceUsageCalc
                  .UnitsPerResourceType(
                     this.CreateResourceUsageExcludingAllocations(overheadProjectResourceUsage,
                        totalAllocatedOverheadProjectResourceUsage)).AsReadOnly();
               // In this branch the overhead specific-allocation pool gets the allocated margin
               // totals as well as the direct totals.
               spreadPools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(
                  directResourceTypeTotalsExcludingOverheadAllocations);
               spreadPools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(
                  directResourceTypeMarginTotalsExcludingOverheadAllocations);

               // The post-margin adjustment pool comes from the margin results. The
               // risk-and-opportunity and pre-margin adjustment pools come from the estimated
               // costs.
               var resultWithSellPostmarginAdjustment = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?)v.Value.PostmarginAdjustment);
               var resultWithSellRiskAndOpportunitiesPostmarginAdjustment = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.RiskAndOpportunitiesTotal);
               var resultPremarginAdjustment = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.PremarginAdjustmentsTotal);

               spreadPools.PostmarginAdjustment.AddResourceTypeValueToPool(resultWithSellPostmarginAdjustment);
               spreadPools.RiskAndOpportunity.AddResourceTypeValueToPool(resultWithSellRiskAndOpportunitiesPostmarginAdjustment);
               spreadPools.PremarginAdjustment.AddResourceTypeValueToPool(resultPremarginAdjustment);
               break;
            }
            // In this mode only the with-sell-rates direct pool is filled here. All other pools
            // get nothing from the switch and receive only the steps that follow it.
            case Enums.CalculateResourceSellRateMode.SellRatesOnResources:
            {
               AllocatePoolValueForResourcesWithSellRates(spreadPools, context.ProjectEstimatedCosts.ResourceTypeCosts,
                  hiddenDirectTotalFromResourcesWithSellRates);
               break;
            }
            default:
            {
               // Without separate sell-rate handling, the direct pool takes the full direct total
               // less the full hidden direct total. No with-sell-rates direct pool is filled.
               var resultWithoutSellRatesAndSellRatesApplied = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => (decimal?)v.Value.DirectTotal);
               spreadPools.Direct.ResourcesWithoutSellRates.AddResourceTypeValueToPool(resultWithoutSellRatesAndSellRatesApplied);
               spreadPools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(
                  directResourceTypeTotalsAfterAllocationsForHiddenItems);

               // Exclusion totals are recorded after the direct pool is filled, as in the
               // IgnoreSellRates branch.
               CalculateItemTotalsRemovedFromPools(context, resourceUsageCalc, spreadPools.Direct,
                  context.DirectCostScheduleItems, context.DirectCostScheduleItemCalculationResults,
                  context.SpreadGroupItems);
               
               //add base resource allocations from known pools direct with sell rates applied and distributed to appropriate pools already
               spreadPools.HiddenItem.Pool.AddResourceTypeValueToPool(
                  directResourceTypeTotalsAfterAllocationsForHiddenItems);
               // Hidden pool units are computed the same way as in the IgnoreSellRates branch. In
               // this branch, though, neither the hidden pool nor its specific-allocation pool
               // receives margin totals.
               spreadPools.HiddenItem.PoolUnitsPerResourceType = resourceUsageCalc
                  .UnitsPerResourceType(
                     this.CreateResourceUsageExcludingAllocations(hiddenItemAndElementProjectResourceUsage,
                        totalAllocatedHiddenProjectResourceUsage)).AsReadOnly();
               spreadPools.HiddenItem.SpecificAllocationPool.AddResourceTypeValueToPool(
                  directResourceTypeTotals);

               // The margin pool is the total margin plus the item-specific margins, with no
               // with-sell-rates amounts removed.
               var extraMarginByResourceType = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(i => i.Key, v => (decimal?)v.Value.TotalMargin);
               
               spreadPools.Margin.AddResourceTypeValueToPool(extraMarginByResourceType);
               this.AddSpecificMarginForProject(spreadPools.Margin, context.ProjectMarginResults);

               // The overhead pool holds only the overhead totals. No overhead margin is moved
               // into it in this branch.
               var overheadResourceSellRatesApplied = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => (decimal?)v.Value.OverheadTotal);
               
               //add resource allocations from known pools overhead with sell rates applied and distributed to appropriate pools already
               spreadPools.Overhead.Pool.AddResourceTypeValueToPool(overheadResourceSellRatesApplied);
               // Overhead units again exclude the specifically allocated overhead usage.
               spreadPools.Overhead.PoolUnitsPerResourceType = resourceUsageCalc
                  .UnitsPerResourceType(
                     this.CreateResourceUsageExcludingAllocations(overheadProjectResourceUsage,
                        totalAllocatedOverheadProjectResourceUsage)).AsReadOnly();
               spreadPools.Overhead.SpecificAllocationPool.AddResourceTypeValueToPool(
                  directResourceTypeTotalsExcludingOverheadAllocations);
              

               // The adjustment pools are filled exactly as in the IgnoreSellRates branch.
               var resultWithSellPostmarginAdjustment = context.ProjectMarginResults.ResourceTypeMarginResults.ToDictionary(k => k.Key, v => (decimal?)v.Value.PostmarginAdjustment);
               var resultWithSellRiskAndOpportunitiesPostmarginAdjustment = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.RiskAndOpportunitiesTotal);
               var resultPremarginAdjustment = context.ProjectEstimatedCosts.ResourceTypeCosts.ToDictionary(k => k.Key, v => v.Value.PremarginAdjustmentsTotal);

               spreadPools.PostmarginAdjustment.AddResourceTypeValueToPool(resultWithSellPostmarginAdjustment);
               spreadPools.RiskAndOpportunity.AddResourceTypeValueToPool(resultWithSellRiskAndOpportunitiesPostmarginAdjustment);
               spreadPools.PremarginAdjustment.AddResourceTypeValueToPool(resultPremarginAdjustment);

               break;
            }
         }

         // Runs after the switch so it sees the totals every branch has added to the hidden-item
         // and overhead pools.
         spreadPools.HiddenItem.SetInitialPoolResourceTypeTotals();
         spreadPools.Overhead.SetInitialPoolResourceTypeTotals();

         // Runs after the margin pool is built. Any specific margin set on a direct item that does
         // not receive margin spread is moved into the general margin pool and reported. Its entry
         // is also removed from the caller's dictionary, so the caller no longer sees it as
         // item-specific.
         this.SpreadInvalidSpecificMarginToGeneralMarginPool(spreadPools, extraMarginByItemId, context.DirectCostScheduleItems, context.ProjectMessages, i => new InvalidSpecificExtraMarginProjectMessage(i.LineNumber, i.Id));
         this.SpreadInvalidSpecificMarginToGeneralMarginPool(spreadPools, overrideMarginByItemId, context.DirectCostScheduleItems, context.ProjectMessages, i => new InvalidSpecificOverrideMarginProjectMessage(i.LineNumber, i.Id));

         // The pools are published last. DistributeNonSpreadableResourceTypes reads them from
         // here, so it must be called after this method.
         context.Pools = spreadPools;
      }

      /// <summary>
      /// Resource types with no direct total have nothing to spread onto. This method moves their
      /// share of each non-direct pool onto the resource types that do have a direct total, and
      /// adds a project message for each pool it changes.
      /// </summary>
      public void DistributeNonSpreadableResourceTypes(SpreadCalculatorContext context)
      {
         // The with-sell-rates and without-sell-rates direct pools together give the full direct
         // total per resource type.
         var resourceTypeTotals = new List<IReadOnlyDictionary<Enums.ResourceType, decimal>>
         {
            context.Pools.Direct.ResourcesWithSellRates.ResourceTypeTotals,
            context.Pools.Direct.ResourcesWithoutSellRates.ResourceTypeTotals
         }.CombineResourceTypeTotalCollections();

         // Nothing is moved when every type has a direct total, or when none does because there
         // would be nothing to move value onto. An empty set of totals satisfies All and also
         // returns here.
         if (resourceTypeTotals.All(t => !t.Value.IsZero()) ||
             resourceTypeTotals.All(t => t.Value.IsZero()))
            return;

         // Kept as a list because it is searched once for every pool entry in the calls below.
         var resourceTypesWithoutDirectTotal = resourceTypeTotals.Where(r => r.Value.IsZero()).Select(r => r.Key).ToList();

         // In item-value spreading where allocations do not receive the normal spread, the
         // specific allocations and exclusions can leave a type with no spreadable direct total
         // even though its raw total is non-zero. Those types are handled first.
         if (context.SpreadCalculatorSettings.SpreadCalculationType == Enums.SpreadCalculationType.ItemValue)
         {
            if (!context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread)
            {
               ReAllocateResourceTypeValueIgnoredByAllocations(context, resourceTypeTotals);
            }
         }

         // The overhead and hidden-item pools also pass their unit holders, so unit totals move
         // along with the values. The four pools after them have no unit totals.
         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal, context.Pools,
            p => p.Overhead.Pool, context.Pools.Overhead.Pool.ResourceTypeTotals, context.ProjectMessages, context.Pools.Overhead);
         
         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal, context.Pools,
            p => p.HiddenItem.Pool, context.Pools.HiddenItem.Pool.ResourceTypeTotals, context.ProjectMessages, context.Pools.HiddenItem);
         
         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal, context.Pools,
            p => p.RiskAndOpportunity, context.Pools.RiskAndOpportunity.ResourceTypeTotals, context.ProjectMessages);

         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal, context.Pools,
            p => p.Margin, context.Pools.Margin.ResourceTypeTotals, context.ProjectMessages);
         
         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal, context.Pools,
            p => p.PremarginAdjustment, context.Pools.PremarginAdjustment.ResourceTypeTotals, context.ProjectMessages);

         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutDirectTotal, context.Pools,
            p => p.PostmarginAdjustment, context.Pools.PostmarginAdjustment.ResourceTypeTotals, context.ProjectMessages);
      }

      /// <summary>
      /// Copies the first usage and adds the second scaled by -1, so the result is the first minus
      /// the second. Neither input is changed.
      /// </summary>
      private ResourceUsage CreateResourceUsageExcludingAllocations(
         ResourceUsage overheadItemResourceUsage, ResourceUsage allocatedOverheadResourceUsage)
      {
         var result = new ResourceUsage(new[] { overheadItemResourceUsage });
         result.AddQuantities(new[] { allocatedOverheadResourceUsage }, -1);
         return result;
      }

      /// <summary>
      /// The item dictionary is built before the loop, so removing entries from
      /// specificMarginByItemId while looping is safe. ToDictionary throws if two direct items
      /// share an Id.
      /// </summary>
      private void SpreadInvalidSpecificMarginToGeneralMarginPool(ISpreadPools pools, IDictionary<Guid, Dictionary<Enums.ResourceType, decimal?>> specificMarginByItemId,
         IEnumerable<IDirectCostScheduleItem> directCostScheduleItems, IList<ProjectMessage> projectMessages, Func<IDirectCostScheduleItem, ProjectMessage> projectMessageFunction)
      {
         // An item-specific margin is invalid when its item does not receive margin spread,
         // because that margin could never reach the item.
         var directCostScheduleItemsWithInvalidSpreadingSettings =
            directCostScheduleItems.Where(i => !i.ReceivesMarginSpread && specificMarginByItemId.ContainsKey(i.Id))
               .ToDictionary(k => k.Id, v => v);

         foreach (var item in directCostScheduleItemsWithInvalidSpreadingSettings)
         {
            projectMessages.Add(projectMessageFunction(item.Value));
            // The item's margin per resource type is added to the general pool before its entry is
            // removed.
            pools.Margin.AddResourceTypeValueToPool(specificMarginByItemId[item.Key]);
            specificMarginByItemId.Remove(item.Key);
         }
      }

      /// <summary>
      /// Adds all four kinds of item-specific margin to the margin pool. Null margin results are
      /// treated as having none.
      /// </summary>
      private void AddSpecificMarginForProject(ISpreadPool margin, IProjectMarginResults projectMarginResults)
      {
         if (projectMarginResults == null) { return; }

         // Direct and overhead items each give an extra and an override figure, and all four are
         // added to the same pool.
         var directItemsExtraMargin = this.CalculateSpecificMarginPerResourceType(projectMarginResults, m => m.DirectItemsExtraMargin);
         var directItemsOverrideMargin = this.CalculateSpecificMarginPerResourceType(projectMarginResults, m => m.DirectItemsOverrideMargin);
         var overheadItemsExtraMargin = this.CalculateSpecificMarginPerResourceType(projectMarginResults, m => m.OverheadItemsExtraMargin);
         var overheadItemsOverrideMargin = this.CalculateSpecificMarginPerResourceType(projectMarginResults, m => m.OverheadItemsOverrideMargin);

         margin.AddResourceTypeValueToPool(directItemsExtraMargin);
         margin.AddResourceTypeValueToPool(directItemsOverrideMargin);
         margin.AddResourceTypeValueToPool(overheadItemsExtraMargin);
         margin.AddResourceTypeValueToPool(overheadItemsOverrideMargin);
      }

      /// <summary>
      /// Returns one value per resource type. A missing specific-margin collection gives 0.
      /// Otherwise the result is the sum of MarginTotal over entries that apply to items, so
      /// entries applying to other item types are left out.
      /// </summary>
      private IDictionary<Enums.ResourceType, decimal?> CalculateSpecificMarginPerResourceType(
         IProjectMarginResults projectMarginResults, Func<IResourceTypeMarginCalculationResult, IDictionary<Guid, ISpecificMarginCalculationResult>> specificMarginsFunc)
      {
         return projectMarginResults.ResourceTypeMarginResults
            .ToDictionary(k => k.Key, v => specificMarginsFunc(v.Value) == null ? (decimal?)0 :
               specificMarginsFunc(v.Value).Where(r => r.Value.ApplyToItemType == Enums.ApplyMarginToItemType.Item).Sum(r => r.Value.MarginTotal));
      }

      /// <summary>
      ///    Re-Allocates resource totals ignored by resource and project overhead allocations
      /// </summary>
      private void ReAllocateResourceTypeValueIgnoredByAllocations(SpreadCalculatorContext context,
         IReadOnlyDictionary<Enums.ResourceType, decimal> directResourceTypeTotals)
      {
         // The amount moved for each pool is its general and specific-allocation totals combined,
         // not the general pool alone.
         var resourceTypeTotalsAfterOverheadAllocations =
            new List<IReadOnlyDictionary<Enums.ResourceType, decimal>>
            {
               context.Pools.Overhead.Pool.ResourceTypeTotals,
               context.Pools.Overhead.SpecificAllocationPool.ResourceTypeTotals
            }.CombineResourceTypeTotalCollections();

         var resourceTypeTotalsAfterHiddenAllocations =
            new List<IReadOnlyDictionary<Enums.ResourceType, decimal>>
            {
               context.Pools.HiddenItem.Pool.ResourceTypeTotals,
               context.Pools.HiddenItem.SpecificAllocationPool.ResourceTypeTotals
            }.CombineResourceTypeTotalCollections();

         // A type counts as empty for a pool when its direct total is used up by specific
         // allocations plus items excluded from that pool's spread.
         var resourceTypesWithoutAnyOverheadDirectTotal = this.GetResourceTypesWithoutDirectTotalAfterAllocations(
            directResourceTypeTotals,
            context.Pools.DirectTotalFromSpecificOverheadAllocation,
            context.Pools.Direct.DirectTotalExcludedFromOverheadSpread);

         var resourceTypesWithoutAnyHiddenItemDirectTotal = this.GetResourceTypesWithoutDirectTotalAfterAllocations(
            directResourceTypeTotals,
            context.Pools.DirectTotalFromSpecificHiddenAllocation,
            context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread);

         // These totals come from both the general and specific-allocation pools, but the
         // resulting additions and removals are applied to the general pool.
         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutAnyOverheadDirectTotal,
            context.Pools, p => p.Overhead.Pool, resourceTypeTotalsAfterOverheadAllocations,
            context.ProjectMessages, context.Pools.Overhead);
         
         ReAllocateResourceTypeValueThatCannotBeSpread(context, resourceTypesWithoutAnyHiddenItemDirectTotal,
            context.Pools, p => p.HiddenItem.Pool, resourceTypeTotalsAfterHiddenAllocations,
            context.ProjectMessages, context.Pools.HiddenItem);
      }

      /// <summary>
      /// Returns the types whose direct total becomes zero after subtracting the
      /// specific-allocation and excluded totals. Types missing from either pool count as 0 there.
      /// For example, 100 direct less 60 allocated and 40 excluded gives 0, so the type is
      /// returned.
      /// </summary>
      private IEnumerable<Enums.ResourceType> GetResourceTypesWithoutDirectTotalAfterAllocations(
         IReadOnlyDictionary<Enums.ResourceType, decimal> directResourceTypeTotals,
         ISpreadPool directTotalWithSpecificAllocationsPool, ISpreadPool directTotalExcludedFromSpreadPool)
      {
         return directResourceTypeTotals.Where(t =>
         {
            var directWithSpecificAllocationsTotal =
               directTotalWithSpecificAllocationsPool.ResourceTypeTotals.ContainsKey(t.Key)
                  ? directTotalWithSpecificAllocationsPool.ResourceTypeTotals[t.Key]
                  : 0;
            var directExcludedFromSpreadTotal =
               directTotalExcludedFromSpreadPool.ResourceTypeTotals.ContainsKey(t.Key)
                  ? directTotalExcludedFromSpreadPool.ResourceTypeTotals[t.Key]
                  : 0;
            var currentResourceTypeTotal =
               t.Value - directWithSpecificAllocationsTotal -
               directExcludedFromSpreadTotal;
            return currentResourceTypeTotal.IsZero();
         }).Select(t => t.Key).ToList();
      }

      /// <summary>
      /// Removes the given types' totals from the chosen pool and adds that amount back across the
      /// remaining types in proportion to their quotas. When a unit holder is given, it also moves
      /// the unit totals. resourceTypeTotalsToAdjust sets both the amounts moved and the basis of
      /// the quotas.
      /// </summary>
      private void ReAllocateResourceTypeValueThatCannotBeSpread(SpreadCalculatorContext context,
         IEnumerable<Enums.ResourceType> resourceTypesWithoutDirectTotal, ISpreadPools pools,
         Func<ISpreadPools, ISpreadPool> poolFunc, IReadOnlyDictionary<Enums.ResourceType, decimal> resourceTypeTotalsToAdjust,
         IList<ProjectMessage> projectMessages, ISpreadPoolWithUnitTotals poolWithUnits = null)
      {
         var pool = poolFunc(pools);

         // Only types that appear in the totals being adjusted and also have no direct total are
         // moved.
         var typesNeedingReAllocation = resourceTypeTotalsToAdjust
            .Where(r => resourceTypesWithoutDirectTotal.Contains(r.Key))
            .ToDictionary(k => k.Key, v => (decimal?)v.Value);

         // Nullable Sum skips nulls, and all these values come from non-null decimals. A zero or
         // empty total means nothing needs moving and no message is added.
         var totalAmountNeedingReAllocation = typesNeedingReAllocation.Sum(r => r.Value);

         if (totalAmountNeedingReAllocation.IsNullOrZero())
            return;

         // Builds lines such as "Type (value)" for each type with a non-zero amount, rounded to
         // the sell-total decimal places, and joins them with " \n" for the message.
         var formattedResourceTypesAllocatingToAlternativeResources = typesNeedingReAllocation
            .Where(t => t.Value.IsNotNullOrZero()).Select(t =>
               $"{t.Key} ({t.Value.RoundAndToString(context.SpreadCalculatorSettings.SellTotalRoundToDecimalPlaces, lowestValue: true)})");

         projectMessages.Add(new SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage(
            pool.Name, string.Join(" \n", formattedResourceTypesAllocatingToAlternativeResources), context.ProjectId));

         // Receiving types are every other type in the totals being adjusted. Their quotas come
         // from their own totals against the sum of those totals.
         var typesWithDirectTotalsToUseForAllocations = resourceTypeTotalsToAdjust
            .Where(r => !resourceTypesWithoutDirectTotal.Contains(r.Key)).ToDictionary(k => k.Key, v => (decimal?)v.Value);
         var typesWithDirectTotalQuotas = typesWithDirectTotalsToUseForAllocations.CalculateResourceTypeQuotasFromTotal(
            typesWithDirectTotalsToUseForAllocations.Sum(t => t.Value).GetValueOrDefault(), true);

         // The removal happens before the addition, so the pool keeps the same grand total. Only
         // its split across resource types changes.
         pool.RemoveResourceTypeValueFromPool(typesNeedingReAllocation);

         // Each quota is multiplied by the amount being moved. For example, quotas of 0.6 and 0.4
         // with 50 to move add 30 and 20.
         pool.AddResourceTypeValueToPool(typesWithDirectTotalQuotas.ToDictionary(k => k.Key,
            v => v.Value * totalAmountNeedingReAllocation));

         // Ensure any totals that are on the pool with units are also allocated into the units
         if (poolWithUnits != null)
         {
            // Merges the unit totals of all types being moved so they can be shared out with the
            // same quotas as the values.
            var totalToAdd = poolWithUnits.PoolUnitsPerResourceType
               .Where(k => typesNeedingReAllocation.ContainsKey(k.Key)).Select(k => k.Value)
               .Merge();

            foreach (var typesWithDirectTotal in typesWithDirectTotalQuotas)
            {
               foreach (var quantityValue in totalToAdd)
               {

                  // The receiving type is looked up directly, so it must already have an entry in
                  // the unit totals. Unit keys it lacks are created at 0 before the share is
                  // added.
                  var valueUnitPool = poolWithUnits.PoolUnitsPerResourceType[typesWithDirectTotal.Key];

                  if (!valueUnitPool.ContainsKey(quantityValue.Key))
                     valueUnitPool.Add(quantityValue.Key, 0);
                  
                  // Adds the quota's share of each moved quantity. For example, with a quota of
                  // 0.6 and 10 units to move, 6 units are added.
                  valueUnitPool[quantityValue.Key] = valueUnitPool[quantityValue.Key] + quantityValue.Value * typesWithDirectTotal.Value.GetValueOrDefault();
               }
            }

            // The moved types' unit totals are cleared afterwards, so the units exist only under
            // the receiving types.
            poolWithUnits.PoolUnitsPerResourceType.Where(k => typesNeedingReAllocation.ContainsKey(k.Key))
               .ForEach(kvp => kvp.Value.Clear());
         }
      }

      /// <summary>
      /// The with-sell-rates direct pool is the project's direct totals with sell rates, less the
      /// part of them that comes from hidden items.
      /// </summary>
      private void AllocatePoolValueForResourcesWithSellRates(SpreadPools pools, IDictionary<Enums.ResourceType, ResourceTypeEstimatedCosts> resourceTypeCosts, IDictionary<Enums.ResourceType, decimal?> hiddenDirectTotalFromResourcesWithSellRates)
      {
         var resultWithSellRatesAndSellRatesApplied =
            resourceTypeCosts.ToDictionary(k => k.Key, v => (decimal?)v.Value.DirectTotalWithSellRates);

         pools.Direct.ResourcesWithSellRates.AddResourceTypeValueToPool(resultWithSellRatesAndSellRatesApplied);
         pools.Direct.ResourcesWithSellRates.RemoveResourceTypeValueFromPool(
            hiddenDirectTotalFromResourcesWithSellRates);
      }

      /// <summary>
      /// Fills the direct pool's exclusion totals, one per spread kind. Each takes the base totals
      /// of qualifying items and spread groups that do not receive that spread. These totals later
      /// decide which resource types can still receive overhead or hidden-item value.
      /// </summary>
      private void CalculateItemTotalsRemovedFromPools(SpreadCalculatorContext context,
         ResourceUsageCalculator resourceUsageCalc, IDirectCostSpreadPool direct,
         IEnumerable<IDirectCostScheduleItem> directCostScheduleItems,
         IEnumerable<IDirectCostScheduleItemCalculationResult> directCostScheduleItemResults,
         IEnumerable<ISpreadGroupSpreadItem> spreadGroups)
      {
         // Qualifying items are root, visible and included items, other than the Contributing item
         // type, that have a non-zero quantity or any provisional sum, and that are not part of a
         // spread group. Spread groups are handled separately below so their items are not counted
         // twice.
         var contributingItemsNotInASpreadGroup = directCostScheduleItems.Where(item =>
            item.ItemType != Enums.CostScheduleItemType.Contributing &&
            item.IsRoot &&
            !item.IsHidden &&
            item.IsIncluded &&
            ((item.Quantity.HasValue && item.Quantity.Value != 0.0M) || item.ProvisionalSum.HasValue) &&
            !spreadGroups.Any(sg => sg.GroupCostSchedule.Any(i => i.Id == item.Id)))
            .ToDictionaryWithCapacity(i => i.Id, i => i);

         // Results are matched to their items by Id so the item's spread flags can be checked.
         // Overhead exclusions use the result's own resource type totals.
         var resultsExcludedFromOverheadSpread = directCostScheduleItemResults
            .Where(r => contributingItemsNotInASpreadGroup.ContainsKey(r.Id))
            .ToDictionary(k => contributingItemsNotInASpreadGroup[k.Id], v => v)
            .Where(i => !i.Key.ReceivesOverheadSpread)
            .Select(i => i.Value.ResourceTypeTotals)
            .CombineResourceTypeTotalCollections();

         direct.DirectTotalExcludedFromOverheadSpread.AddResourceTypeValueToPool(resultsExcludedFromOverheadSpread);

         // Groups that do not receive overhead add their base totals to the same exclusion pool as
         // single items.
         var spreadGroupResultsExcludedFromOverheadSpread = spreadGroups
            .Where(i => !i.ReceivesOverhead)
            .Select(i => i.BaseResourceTypeTotals)
            .CombineResourceTypeTotalCollections();

         direct.DirectTotalExcludedFromOverheadSpread.AddResourceTypeValueToPool(
            spreadGroupResultsExcludedFromOverheadSpread);

         // An item is also kept out of the margin spread when it carries an override margin
         // applied to the item, because its margin is already set. Margin exclusions use the
         // totals without sell rates.
         var resultsExcludedFromMarginSpread = directCostScheduleItemResults
            .Where(r => contributingItemsNotInASpreadGroup.ContainsKey(r.Id))
            .ToDictionary(k => contributingItemsNotInASpreadGroup[k.Id], v => v)
            .Where(i => !i.Key.ReceivesMarginSpread || (i.Key.MarginType == Enums.MarginType.OverrideMargin && i.Key.ApplyToItemType == Enums.ApplyMarginToItemType.Item))
            .Select(i => resourceUsageCalc.GetBaseResourceTypeDirectTotalsWithoutSellRates(i.Value.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType))
            .CombineResourceTypeTotalCollections();

         direct.DirectTotalExcludedFromMarginSpread.AddResourceTypeValueToPool(resultsExcludedFromMarginSpread);

         var spreadGroupResultsExcludedFromMarginSpread = spreadGroups
            .Where(i => !i.ReceivesMargin)
            .Select(i => i.ResourceUsage)
            .Select(i => resourceUsageCalc.GetBaseResourceTypeDirectTotalsWithoutSellRates(i, context.SpreadCalculatorSettings.CalculateResourceSellRateType))
            .CombineResourceTypeTotalCollections();

         direct.DirectTotalExcludedFromMarginSpread.AddResourceTypeValueToPool(
            spreadGroupResultsExcludedFromMarginSpread);

         // The remaining exclusion kinds use base direct totals of the matched results. Items with
         // no matching result are skipped.
         direct.DirectTotalExcludedFromPreAdjustmentSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
            contributingItemsNotInASpreadGroup
               .Where(i => !i.Value.ReceivesPreAdjustmentSpread)
               .Select(i => directCostScheduleItemResults.FirstOrDefault(r => r.Id == i.Key)).Where(i => i != null)));

         direct.DirectTotalExcludedFromPreAdjustmentSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
               spreadGroups.Where(i => !i.ReceivesPreAdjustment)));

         direct.DirectTotalExcludedFromPostAdjustmentSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
            contributingItemsNotInASpreadGroup
               .Where(i => !i.Value.ReceivesPostAdjustmentSpread)
               .Select(i => directCostScheduleItemResults.FirstOrDefault(r => r.Id == i.Key)).Where(i => i != null)));

         direct.DirectTotalExcludedFromPostAdjustmentSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
               spreadGroups.Where(i => !i.ReceivesPostAdjustment)));

         direct.DirectTotalExcludedFromHiddenItemSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
            contributingItemsNotInASpreadGroup
               .Where(i => !i.Value.ReceivesHiddenItemSpread)
               .Select(i => directCostScheduleItemResults.FirstOrDefault(r => r.Id == i.Key)).Where(i => i != null)));

         direct.DirectTotalExcludedFromHiddenItemSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
               spreadGroups.Where(i => !i.ReceivesHiddenItem)));

         direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
            contributingItemsNotInASpreadGroup
               .Where(i => !i.Value.ReceivesRiskAndOpportunitiesSpread)
               .Select(i => directCostScheduleItemResults.FirstOrDefault(r => r.Id == i.Key)).Where(i => i != null)));

         direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.AddResourceTypeValueToPool(
            this.CombineResourceTypeTotals(resourceUsageCalc,
               spreadGroups.Where(i => !i.ReceivesRiskAndOpportunities)));
      }

      private IDictionary<Enums.ResourceType, decimal?> CombineResourceTypeTotals(ResourceUsageCalculator resourceUsageCalc,
         IEnumerable<IAccumulateResourceUsage> items)
      {
         return items
            .Select(i => resourceUsageCalc.GetBaseResourceTypeDirectTotals(i.ResourceUsage))
            .CombineResourceTypeTotalCollections();
      }

      /// <summary>
      /// Works out, for one kind of allocating item (overhead or hidden), the combined resource
      /// usage it sends to specific direct items. Only allocations to visible direct items that
      /// accept this spread, according to the predicate, are counted. Allocations to other items
      /// contribute nothing.
      /// </summary>
      private ResourceUsage CalculateTotalAllocatedResourceUsage(SpreadCalculatorContext context,
         Func<SpreadCalculatorContext, IEnumerable<ICostScheduleItem>> items,
         Func<SpreadCalculatorContext, IEnumerable<ICostScheduleItemCalculationResult>> itemResults,
         Func<IDirectCostScheduleItem, bool> receievesSpreadPoolPredicate)
      {
         // Items with a null or non-zero allocated percentage are kept. Items with exactly 0
         // allocate nothing specifically.
         var itemsWithSpecificAllocations = items.Invoke(context).Where(i => i.TotalPercentageAllocated != 0 || i.TotalPercentageAllocated == null).ToArray();
         var itemResultsWithSpecificAllocations = itemResults.Invoke(context).Where(r => itemsWithSpecificAllocations.Any(i => i.Id == r.Id)).ToArray();
         
         var itemSpreadResourceUsages = itemsWithSpecificAllocations
            .Select(item => {
               var totalResourceUsage = new ResourceUsage();
               var result = itemResultsWithSpecificAllocations.FirstOrDefault(r => r.Id == item.Id);
               // An item without a calculation result contributes empty usage.
               if (result == null) { return totalResourceUsage; }

               // The share basis includes every visible allocated direct item, including those the
               // predicate later rejects, so rejected items still take their portion.
               var directItemAllocations = context.DirectCostScheduleItems.Where(i => item.DirectCostScheduleAllocations.ContainsKey(i.Id) && !i.IsHidden).ToDictionary(k => k.Id);
               var directItemAllocatedResults = context.DirectCostScheduleItemCalculationResults.Where(i => directItemAllocations.ContainsKey(i.Id)).ToDictionary(k => k.Id);
               var directTotalAllocated = directItemAllocatedResults.Sum(i => i.Value.EstimatedTotal);
               var allocatedResourceUsages = item.DirectCostScheduleAllocations.Where(k => directItemAllocations.ContainsKey(k.Key)).Select(alloc =>
               {
                  var directItemToAdjust = directItemAllocations[alloc.Key];
                  var directItemResultToAdjust = directItemAllocatedResults[alloc.Key];
                  var resourceUsage = new ResourceUsage();

                  if (receievesSpreadPoolPredicate.Invoke(directItemToAdjust))
                  {
                     switch (item.ItemWeighting)
                     {
                        // Item-value weighting scales the item's whole usage by the allocation's
                        // own value, treating a missing value as 0.
                        case Enums.CostScheduleItemWeighting.ItemValue:
                        {
                           //percentage totals removed as already applied above if represented by a team value above 100% (totals are already factored and not the necessary sum total but the percentage value of that total)
                           resourceUsage.AddFactoredQuantities(
                              new[] { result.ResourceUsage },
                              alloc.Value.GetValueOrDefault(), 1);
                           break;
                        }
                        // Entered-percentage weighting scales the usage by the item's total
                        // allocated percentage, then by this direct item's share of the allocated
                        // estimated totals. For example, totals of 300 and 100 give portions of
                        // 0.75 and 0.25, and a zero or null total gives 0.
                        case Enums.CostScheduleItemWeighting.EnteredPercentage:
                        {
                           var tempResult = new ResourceUsage(new[] { result.ResourceUsage },
                              item.TotalPercentageAllocated.GetValueOrDefault());
                           var portion = directTotalAllocated.IsNotNullOrZero()
                              ? directItemResultToAdjust.EstimatedTotal / directTotalAllocated
                              : 0;
                           //percentage totals removed as already applied above if represented by a team value above 100% (totals are already factored and not the necessary sum total but the percentage value of that total)
                           resourceUsage.AddFactoredQuantities(new[] { tempResult }, portion.GetValueOrDefault(), 1);
                           break;
                        }
                     }
                  }

                  // Weightings other than the two handled above return empty usage.
                  return resourceUsage;
               });

               var itemResourceUsageRemovals = allocatedResourceUsages.ToArray();
               totalResourceUsage.AddFactoredQuantities(itemResourceUsageRemovals, 1, 1);

               return totalResourceUsage; //items has percentage allocations < 100% thereby totals removed from pools need to be factored and rest added back to the other pools
            });

         // Sums the usage of all allocating items into a single usage for the pool calculations.
         return new ResourceUsage(itemSpreadResourceUsages.ToArray());
      }
   }
}
