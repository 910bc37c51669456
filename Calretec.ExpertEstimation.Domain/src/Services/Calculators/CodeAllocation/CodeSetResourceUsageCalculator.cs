/*
 * Spreads the resource quantities and income of cost schedule items across the codes of one code
 * set. Each direct and overhead item that is not text-only goes through ProcessScheduleItem, which
 * walks the item's own resource, its cost estimate lines, matrix items and nested group resources.
 * At each level it pushes that level's code allocations onto a stack, so the most recently pushed
 * allocations that include cost (or income) entries decide how a quantity is split. Any share left
 * unallocated or over-allocated goes to the context's misallocation code and raises a project
 * message. Calculate merges each item's per-code values into the context's CodeAllocationResults
 * dictionary, while CalculateOld sums every item into a single CodeSetCodeAllocationValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Serilog;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

// ReSharper disable InconsistentNaming

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    /// <summary>
    /// Holds no per-run state besides the injected sell-rate calculator; everything a run reads or
    /// accumulates lives in the context passed to each call.
    /// </summary>
    public class CodeSetResourceUsageCalculator : ICodeSetResourceUsageCalculator
    {
        /// <summary>
        /// Used only by GetTopLevelResourceSellRates, for items that have a spread result and a
        /// nonzero estimated total.
        /// </summary>
        private readonly ICodeSetResourceUsageResourceEffectiveSellRateCalculator _sellRateCalculator;

        public CodeSetResourceUsageCalculator(ICodeSetResourceUsageResourceEffectiveSellRateCalculator sellRateCalculator)
        {
            _sellRateCalculator = sellRateCalculator;
        }

        /// <summary>
        /// Passes one shared result into ProcessScheduleItem for every item, so all direct and
        /// overhead items accumulate into the same per-code values, which are returned as they are;
        /// unlike Calculate, the context's CodeAllocationResults is not touched here.
        /// </summary>
        public CodeSetCodeAllocationValue CalculateOld(CodeSetResourceUsageCalculatorContext context)
        {
            // Text-only items carry no quantities, so they are dropped before counting and
            // processing.
            var directCostScheduleItemsToCalculate = context.DirectCostScheduleItems.Where(csi => csi.Mode != CostScheduleItemMode.TextOnly).ToArray();
            var overheadCostScheduleItemsToCalculate = context.OverheadCostScheduleItems.Where(csi => csi.Mode != CostScheduleItemMode.TextOnly).ToArray();

            Log.Verbose("CodeSetResourceUsage - Calculate - {dcsItemsToCalculateCount} Direct Schedule Items to Calculate", directCostScheduleItemsToCalculate.Length);
            Log.Verbose("CodeSetResourceUsage - Calculate - {ohcsItemsToCalculateCount} Overhead Schedule Items to Calculate", overheadCostScheduleItemsToCalculate.Length);

            int dcsItemsLeftToCalculate = directCostScheduleItemsToCalculate.Length;
            var result = new CodeSetCodeAllocationValue(context.CodeSet);

            foreach (var csi in directCostScheduleItemsToCalculate)
            {
                ProcessScheduleItem(context, CostScheduleType.DirectCostSchedule, csi, result);
                // The counter is decremented after the test, so a log is written when the count
                // before this item is a multiple of 100; with 250 items it logs 199 and then 99
                // remaining.
                if (dcsItemsLeftToCalculate-- % 100 == 0) Log.Verbose("CodeSetResourceUsage - Calculate - {remainingDCSItemsToCalculate} Direct Schedule Items remaining to Calculate", dcsItemsLeftToCalculate);
            }

            // The same counter is reused for the overhead pass.
            dcsItemsLeftToCalculate = overheadCostScheduleItemsToCalculate.Length;
            foreach (var csi in overheadCostScheduleItemsToCalculate)
            {
                ProcessScheduleItem(context, CostScheduleType.OverheadCostSchedule, csi, result);
                if (dcsItemsLeftToCalculate-- % 100 == 0) Log.Verbose("CodeSetResourceUsage - Calculate - {remainingOHCSItemsToCalculate} Overhead Schedule Items remaining to Calculate", dcsItemsLeftToCalculate);
            }
            
            Log.Verbose("CodeSetResourceUsage - Calculate");
            return result;
        }


        /// <summary>
        /// Each item is computed into a fresh per-code value and then merged into
        /// context.CodeAllocationResults, and that same dictionary is returned; entries already in
        /// it before the call are added to, not replaced.
        /// </summary>
        public Dictionary<Guid, ICodeAllocationResult> Calculate(CodeSetResourceUsageCalculatorContext context)
        {
            Log.Verbose("CodeSetResourceUsage - Calculate");

            var directCostScheduleItemsToCalculate = context.DirectCostScheduleItems.Where(csi => csi.Mode != CostScheduleItemMode.TextOnly).ToArray();
            var overheadCostScheduleItemsToCalculate = context.OverheadCostScheduleItems.Where(csi => csi.Mode != CostScheduleItemMode.TextOnly).ToArray();

            Log.Verbose("CodeSetResourceUsage - Calculate - {dcsItemsToCalculateCount} Direct Schedule Items to Calculate", directCostScheduleItemsToCalculate.Length);
            Log.Verbose("CodeSetResourceUsage - Calculate - {ohcsItemsToCalculateCount} Overhead Schedule Items to Calculate", overheadCostScheduleItemsToCalculate.Length);

            int dcsItemsLeftToCalculate = directCostScheduleItemsToCalculate.Length;
            foreach (var csi in directCostScheduleItemsToCalculate)
            {
                // No accumulator is passed, so ProcessScheduleItem creates a new one for this item
                // alone; ProcessResult relies on that to attribute the values to this single item.
                var result = ProcessScheduleItem(context, CostScheduleType.DirectCostSchedule, csi);
                ProcessResult(context, result, CostScheduleType.DirectCostSchedule, csi);
                if (dcsItemsLeftToCalculate-- % 100 == 0) Log.Verbose("CodeSetResourceUsage - Calculate - {remainingDCSItemsToCalculate} Direct Schedule Items remaining to Calculate", dcsItemsLeftToCalculate);
            }

            dcsItemsLeftToCalculate = overheadCostScheduleItemsToCalculate.Length;
            foreach (var csi in overheadCostScheduleItemsToCalculate)
            {
                var result = ProcessScheduleItem(context, CostScheduleType.OverheadCostSchedule, csi);
                ProcessResult(context, result, CostScheduleType.OverheadCostSchedule, csi);
                if (dcsItemsLeftToCalculate-- % 100 == 0) Log.Verbose("CodeSetResourceUsage - Calculate - {remainingDCSItemsToCalculate} Overhead Schedule Items remaining to Calculate", dcsItemsLeftToCalculate);
            }

            return context.CodeAllocationResults;
        }

        /// <summary>
        /// Folds one item's per-code values into the shared results: codes seen before are merged,
        /// and new codes get a CodeAllocationResult built from this item's values.
        /// </summary>
        private void ProcessResult(CodeSetResourceUsageCalculatorContext context, CodeSetCodeAllocationValue result, CostScheduleType costScheduleType, ICostScheduleItem item)
        {
            foreach (var codeUsage in result.CodeUsage.Values)
            {
                ICodeAllocationResult existingCode;
                if (context.CodeAllocationResults.TryGetValue(codeUsage.Id, out existingCode))
                {
                    MergeIntoExistingCodeAllocationResult(context, existingCode, codeUsage, costScheduleType, item);
                }
                else
                {
                    // Only the usage for the schedule type being processed goes into the
                    // per-schedule-item map, keyed by the schedule entry's id.
                    var scheduleItemResourceUsage = costScheduleType == CostScheduleType.DirectCostSchedule
                        ? codeUsage.DirectCostScheduleUsage.Items.Values.ToDictionaryWithCapacity(cs => cs.Id, cs => cs.ResourceUsage)
                        : codeUsage.OverheadCostScheduleUsage.Items.Values.ToDictionaryWithCapacity(cs => cs.Id, cs => cs.ResourceUsage);

                    // The type totals are copied into a new Dictionary because later merges write
                    // into ResourceTypeAmount for this code.
                    context.CodeAllocationResults[codeUsage.Id] = new CodeAllocationResult(
                        codeUsage.Id,
                        codeUsage.ResourceUsage,
                        new Dictionary<ResourceType, decimal>(codeUsage.ResourceUsage.GetResourceTypeTotals(context.ResourceResultsById)),
                        scheduleItemResourceUsage,
                        codeUsage.IncomePerScheduleItem
                    );
                }
            }
        }

        /// <summary>
        /// Adds one item's values for a code onto an existing result: quantities, per-resource-type
        /// totals, income per schedule item and the resource usage of this schedule item.
        /// </summary>
        private static void MergeIntoExistingCodeAllocationResult(CodeSetResourceUsageCalculatorContext context, ICodeAllocationResult existingCode, CodeCodeAllocationValue codeUsage, CostScheduleType costScheduleType, ICostScheduleItem item)
        {
            // Adds this item's quantities for the code with a factor of 1M, so existing totals
            // grow by the item's share.
            existingCode.ResourceUsage.AddQuantities(new[] { codeUsage.ResourceUsage }, 1M);

            var resourceUsageTypeTotals = codeUsage.ResourceUsage.GetResourceTypeTotals(context.ResourceResultsById);
            // Sums per resource type; for example, an existing Labor total of 40 plus 10 from this
            // item gives 50, and a type seen for the first time is inserted with its own total.
            foreach (var resourceType in resourceUsageTypeTotals.Keys)
                existingCode.ResourceTypeAmount[resourceType] = existingCode.ResourceTypeAmount.ContainsKey(resourceType)
                    ? existingCode.ResourceTypeAmount[resourceType] + resourceUsageTypeTotals[resourceType]
                    : resourceUsageTypeTotals[resourceType];

            foreach (var incomePerScheduleItemKeyValue in codeUsage.IncomePerScheduleItem)
            {
                // Seeds a missing schedule item key with 0 so the addition on the next line also
                // works for a first entry.
                var val = existingCode.IncomePerScheduleItem.GetOrAdd(incomePerScheduleItemKeyValue.Key, k => 0M);
                existingCode.IncomePerScheduleItem[incomePerScheduleItemKeyValue.Key] = val + incomePerScheduleItemKeyValue.Value;
            }

            // The code's direct schedule usage is looked up by the item's line number but stored
            // under the item's Id; an existing entry is added to, otherwise a new ResourceUsage is
            // built from this one.
            if (costScheduleType == CostScheduleType.DirectCostSchedule && codeUsage.DirectCostScheduleUsage.Items.ContainsKey(item.LineNumber))
                if (existingCode.ScheduleItemResourceUsage.ContainsKey(item.Id))
                    existingCode.ScheduleItemResourceUsage[item.Id].AddQuantities(new[] { codeUsage.DirectCostScheduleUsage.Items[item.LineNumber].ResourceUsage }, 1M);
                else
                    existingCode.ScheduleItemResourceUsage[item.Id] = new ResourceUsage(new[] { codeUsage.DirectCostScheduleUsage.Items[item.LineNumber].ResourceUsage }, 1M);

            // Same merge as above for overhead items, using the code's overhead schedule usage.
            if (costScheduleType == CostScheduleType.OverheadCostSchedule && codeUsage.OverheadCostScheduleUsage.Items.ContainsKey(item.LineNumber))
                if (existingCode.ScheduleItemResourceUsage.ContainsKey(item.Id))
                    existingCode.ScheduleItemResourceUsage[item.Id].AddQuantities(new[] { codeUsage.OverheadCostScheduleUsage.Items[item.LineNumber].ResourceUsage }, 1M);
                else
                    existingCode.ScheduleItemResourceUsage[item.Id] = new ResourceUsage(new[] { codeUsage.OverheadCostScheduleUsage.Items[item.LineNumber].ResourceUsage }, 1M);
        }

        /// <summary>
        /// Gives a direct item that has a spread result but no calculation result a result built
        /// only from the item's own fields, so its resources can still be walked.
        /// </summary>
        private ICostScheduleItemCalculationResult CreateEmptyCostScheduleItemResult(IDirectCostScheduleItem csi)
        {
            return new DirectCostScheduleItemCalculationResult(
                csi.Id,
                csi.LineNumber,
                csi.ItemType,
                csi.ItemState,
                csi.Quantity,
                csi.IsHidden
            );
        }

        /// <summary>
        /// Walks up the parent chain: an item counts as hidden if it or any ancestor is hidden. A
        /// default Guid marks the top of the chain, and every parent id must be in the dictionary,
        /// since the indexer throws KeyNotFoundException otherwise.
        /// </summary>
        private bool IsCostScheduleItemHidden(IDirectCostScheduleItem csi, IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById)
        {
            if (csi.IsHidden)
                return true;

            if (csi.ParentId != default(Guid))
            {
                var parentCsi = costScheduleItemsById[csi.ParentId];
                return IsCostScheduleItemHidden(parentCsi, costScheduleItemsById);
            }

            return false;
        }

        /// <summary>
        /// Runs ProcessScheduleItem for each non-text-only item as its own task through
        /// RunExceptionHandledTask; no accumulator is passed, so each task builds a separate
        /// per-code value.
        /// </summary>
        private List<Task<CodeSetCodeAllocationValue>> GetCalculateTasks(CodeSetResourceUsageCalculatorContext context, IEnumerable<ICostScheduleItem> costScheduleItems, CostScheduleType costScheduleType)
        {
            var csiTasks = new List<Task<CodeSetCodeAllocationValue>>();
            csiTasks.AddRange(costScheduleItems.Where(csi => csi.Mode != CostScheduleItemMode.TextOnly).Select(csi => Calretec.ExpertEstimation.Utils.ServerTaskHelpers.RunExceptionHandledTask<CodeSetCodeAllocationValue>(() => ProcessScheduleItem(context, costScheduleType, csi))));
            return csiTasks;
        }

        /// <summary>
        /// Allocates one schedule item's cost and income to the codes. The item's allocations go on
        /// the stack first and each deeper level pushes its own on top; the item's own resource is
        /// processed, then either its matrix item or its cost estimate. When itemCodeSetUsage is
        /// given, values accumulate into it; otherwise a new one is created and returned.
        /// </summary>
        private CodeSetCodeAllocationValue ProcessScheduleItem(CodeSetResourceUsageCalculatorContext context, CostScheduleType costScheduleType, ICostScheduleItem csi, CodeSetCodeAllocationValue itemCodeSetUsage = null)
        {
            if (itemCodeSetUsage == null)
                itemCodeSetUsage = new CodeSetCodeAllocationValue(context.CodeSet);

            // Messages are collected locally and handed to the context only at the end, so a
            // return before that point does not pass them on.
            var projectMessages = new List<ProjectMessage>();

            // On cancellation the usage is returned unchanged, so a cancelled run yields partial
            // totals.
            if (context.CancellationToken.IsCancellationRequested)
                return itemCodeSetUsage;

            // Null when the item does not implement IDirectCostScheduleItem; it is used only on
            // direct-schedule paths.
            var dcsi = csi as IDirectCostScheduleItem;
            var csiSpreadResult = context.GetSpreadResultForScheduleItemId(csi.Id);
            var csiResult = costScheduleType == CostScheduleType.DirectCostSchedule ? context.GetDirectCostItemCalculationResultForScheduleItemId(csi.Id) : context.GetOverheadCostItemCalculationResultForScheduleItemId(csi.Id);

            // With no calculation result, overhead items, items without a spread result and
            // summation spreads add nothing. Only a plain direct item with a spread result
            // continues, using an empty result.
            if (csiResult == null)
            {
                if (costScheduleType == CostScheduleType.OverheadCostSchedule || csiSpreadResult == null || csiSpreadResult.IsSummation)
                    return itemCodeSetUsage;

                csiResult = CreateEmptyCostScheduleItemResult(dcsi);
            }

            // One accumulator per code, keyed by code id, wrapping the direct or overhead usage
            // for that code. Later lookups by allocation code id and by the misallocation code id
            // index these maps directly, so the code set's usage must hold every such id.
            var csiUsages = itemCodeSetUsage.CodeUsage.Values.ToDictionaryWithCapacity(cu => cu.Id, cu => new CostScheduleItemCodeAllocationValue(csi, costScheduleType == CostScheduleType.DirectCostSchedule ? cu.DirectCostScheduleUsage : cu.OverheadCostScheduleUsage));
            // The stack top holds the innermost level's allocations, and Stack enumeration starts
            // at the top, which is how ProcessResource picks the nearest allocations.
            var allocationStack = new Stack<CodeAllocation[]>();
            var allocations = context.Allocations.GetCostScheduleItemAllocations(csiResult.Id, costScheduleType);
            // The returned flag records whether anything was pushed, so the pop at the end only
            // runs when there is something of this item's to remove.
            var pushedAllocation = allocationStack.PushAllocations(allocations);
            // This runs before the item-type check below. For a spread item with a zero estimated
            // total it already applies the spread sell total as item-level income, even when the
            // item is then skipped.
            var topLevelResourceSellRates = GetTopLevelResourceSellRates(context, csiSpreadResult, csiResult, allocations, csiUsages, projectMessages);

            // Only contributing, non-summation items have their resources walked for cost.
            if (csiResult.ItemType != CostScheduleItemType.Contributing || csiResult.IsSummation)
                return itemCodeSetUsage;

            // Hidden direct items, or items under a hidden ancestor, get null sell rates, so
            // ProcessResource allocates their cost but no income.
            var effectiveParentSellRates = costScheduleType == CostScheduleType.DirectCostSchedule && topLevelResourceSellRates != null && IsCostScheduleItemHidden(dcsi, context.DirectCostScheduleItemsById) ? null : topLevelResourceSellRates;
            // Carries the item, its result and its spread result down to
            // ProcessIncomeForChildItemResourceUsage, which scales income by the item's cost
            // estimate usage.
            var parentItemContext = new CodeSetResourceUsageCalculatorEffectiveParentItemContext(csi, csiResult, csiSpreadResult);

            // The item's own resource is processed first, with no markups; the matrix and cost
            // estimate branches below are exclusive of each other.
            ProcessScheduleResource(context, csi, allocationStack, csiUsages, csiResult, effectiveParentSellRates, costScheduleType, csiResult.LineNumber, projectMessages, parentItemContext);

            if (costScheduleType == CostScheduleType.DirectCostSchedule && dcsi != null && dcsi.MatrixItemIdentifier != null)
                ProcessScheduleMatrixItem(context, dcsi, csiUsages, allocationStack, effectiveParentSellRates, costScheduleType, csiResult.LineNumber, projectMessages, parentItemContext);
            else
                ProcessScheduleCostEstimate(context, csiResult, csiUsages, csi, allocationStack, effectiveParentSellRates, costScheduleType, csiResult.LineNumber, projectMessages, parentItemContext);

            // Removes this item's allocations so the stack is back to its state before this item.
            if (pushedAllocation) allocationStack.Pop();

            context.AddProjectMessages(projectMessages);

            return itemCodeSetUsage;
        }

        /// <summary>
        /// Returns per-resource sell rates only when the item has a spread result and a nonzero
        /// estimated total. With a spread result but a zero total, the spread sell total is
        /// allocated directly as item income and null is returned, so no per-resource income
        /// follows. Without a spread result it returns null.
        /// </summary>
        private IDictionary<Guid, decimal> GetTopLevelResourceSellRates(CodeSetResourceUsageCalculatorContext context, IDirectCostScheduleItemSpreadResult spreadResult, ICostScheduleItemCalculationResult csiResult, CodeAllocation[] csiAllocations, Dictionary<Guid, CostScheduleItemCodeAllocationValue> csiUsages, List<ProjectMessage> projectMessages)
        {
            if (spreadResult != null)
            {
                // A missing estimated total counts as zero and so takes the direct-income branch.
                var csiSellTotal = csiResult.CostEstimateEstimatedTotal ?? 0M;

                if (csiSellTotal != 0)
                {
                    var rateCalculatorCtx = new CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext(context.ProjectSellRateMode, context.ResourcesByName, context.ResourcesById, context.ResourceResultsByName, context.ResourceResultsById);
                    return _sellRateCalculator.CalculateResourceEffectiveSellRatesForItem(rateCalculatorCtx, csiResult, spreadResult);
                }
                else
                {
                    // A missing spread sell total is treated as 0, which leads to income of zero
                    // for every code.
                    var parentItemSellTotal = spreadResult.SellTotal ?? 0M;
                    ProcessParentCostScheduleItemIncome(context, csiResult, csiAllocations, csiUsages, parentItemSellTotal, projectMessages);
                }
            }

            return null;
        }

        /// <summary>
        /// Allocates each costed line of the item's cost estimate. Excluded lines and lines without
        /// a resource quantity are skipped, and each line's own allocations sit on the stack while
        /// its resource and any matrix item are processed.
        /// </summary>
        private void ProcessScheduleCostEstimate(CodeSetResourceUsageCalculatorContext context, ICostScheduleItemCalculationResult csiResult, Dictionary<Guid, CostScheduleItemCodeAllocationValue> csiUsages, ICostScheduleItem csi, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, decimal> resourceSellRates, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            // process cost estimate
            if (csiResult.CostEstimateCalculationResult != null)
            {
                // Wraps each code's item accumulator in a cost-estimate level, then each line
                // wraps these again, so values are recorded at item, estimate and line level.
                var celUsages = csiUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => new CostEstimateCodeAllocationValue(csi.CostEstimate, kvp.Value));
                // Keyed by line number; every line result's number must be present, as the indexer
                // below throws otherwise.
                var cels = csi.CostEstimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber, l => l);

                foreach (var celResult in csiResult.CostEstimateCalculationResult.LineResults.Where(r => !r.IsExcluded && r.ResourceQuantity.HasValue))
                {
                    // Fresh line-level accumulators are built for every line, wrapping the same
                    // estimate-level values.
                    var cel = cels[celResult.LineNumber];
                    var celUsageValues = celUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => new CostEstimateLineCodeAllocationValue(cel, kvp.Value));

                    // Line allocations are pushed above the item's, so they win over the item's
                    // for resources on this line.
                    var celAllocs = context.Allocations.GetCostScheduleCostEstimateLineAllocations(csiResult.Id, celResult.Id, costScheduleType);
                    var pushedAllocation = allocationStack.PushAllocations(celAllocs);

                    if (!cel.ResourceName.IsNullOrWhiteSpace())
                    {
                        // Unlike the matrix and group paths, an unknown resource name is not
                        // skipped here; the indexer throws KeyNotFoundException.
                        var resource = context.ResourcesByName[cel.ResourceName];

                        // get the resource quantity
                        var resourceQuantity = celResult.ResourceUsage.ResourceQuantities.ContainsKey(resource.Id) ? celResult.ResourceUsage.ResourceQuantities[resource.Id] : 0M;

                        // get markup resources
                        var markups = GetMarkupResourceQuantities(celResult, csiResult.CostEstimateCalculationResult.LineResults);

                        // apply any markups for the cost estimate line
                        ProcessResource(context, resource, allocationStack, celUsageValues.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (CodeAllocationValueAccumulator)kvp.Value), resourceQuantity, resourceSellRates, markups, 0, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
                    }

                    // A line can carry both a resource and a matrix item; both are processed while
                    // the line's allocations are still on the stack.
                    PreProcessMatrixItem(context, allocationStack, resourceSellRates, cel, celUsageValues, celResult, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);

                    // Pops the line's allocations before the next line so they do not leak across
                    // lines.
                    if (pushedAllocation) allocationStack.Pop();
                }
            }
        }

        /// <summary>
        /// Expands a cost estimate line that points at a matrix item. Exactly one matrix item and
        /// one template must match (Single throws otherwise), the first matching matrix result is
        /// used, and the line's resource quantity (0 when missing) becomes the item quantity.
        /// </summary>
        private void PreProcessMatrixItem(CodeSetResourceUsageCalculatorContext context, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, decimal> resourceSellRates, ICostEstimateLine cel, Dictionary<Guid, CostEstimateLineCodeAllocationValue> celUsages, ICostEstimateLineCalculationResult celResult, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            if (cel.MatrixItemIdentifier != null)
            {
                var matrix = context.Matrices[cel.MatrixItemIdentifier.MatrixName];
                var mr = context.MatrixResults[cel.MatrixItemIdentifier.MatrixName];
                var matrixItem = matrix.MatrixItemList.Items.Single(mi => mi.MatrixItemName == cel.MatrixItemIdentifier.MatrixItemName);
                var mir = mr.Results.First(r => r.MatrixItemName == cel.MatrixItemIdentifier.MatrixItemName);
                var template = matrix.MatrixCostEstimateTemplateList.Items.Single(mcet => mcet.Id == matrixItem.MatrixCostEstimateTemplateId);
                var miUsages = celUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => new MatrixItemCodeAllocationValue(matrixItem, kvp.Value));
                ProcessMatrixItem(context, template, mir, allocationStack, miUsages, celResult.ResourceQuantity.GetValueOrDefault(), resourceSellRates, 0, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
            }
        }

        /// <summary>
        /// Quantity falls back from the item's estimated quantity to the result's quantity to 0;
        /// for example, EstimatedQuantity null and result Quantity 12 allocates 12.
        /// </summary>
        private void ProcessScheduleResource(CodeSetResourceUsageCalculatorContext context, ICostScheduleItem csi, Stack<CodeAllocation[]> allocationStack, Dictionary<Guid, CostScheduleItemCodeAllocationValue> csiUsages, ICostScheduleItemCalculationResult csiResult, IDictionary<Guid, decimal> resourceSellRates, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            // process items without matrices
            if (csi.ResourceName.IsNotNullOrWhiteSpace())
            {
                var resource = context.ResourcesByName[csi.ResourceName];
                ProcessResource(context, resource, allocationStack, csiUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (CodeAllocationValueAccumulator)kvp.Value), csi.EstimatedQuantity ?? csiResult.Quantity ?? 0M, resourceSellRates, null, 0, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
            }
        }

        /// <summary>
        /// Expands a direct item that points at a matrix item, using the item's Quantity (0 when
        /// null) as the number of template units; the matrix item, template and result are looked
        /// up as in PreProcessMatrixItem.
        /// </summary>
        private void ProcessScheduleMatrixItem(CodeSetResourceUsageCalculatorContext context, IDirectCostScheduleItem dcsi, Dictionary<Guid, CostScheduleItemCodeAllocationValue> csiUsages, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, decimal> resourceSellRates, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            // process items with matrix
            if (costScheduleType == CostScheduleType.DirectCostSchedule)
            {
                if (dcsi.MatrixItemIdentifier != null)
                {
                    var matrix = context.Matrices[dcsi.MatrixItemIdentifier.MatrixName];
                    var mr = context.MatrixResults[dcsi.MatrixItemIdentifier.MatrixName];
                    var matrixItem = matrix.MatrixItemList.Items.Single(mi => mi.MatrixItemName == dcsi.MatrixItemIdentifier.MatrixItemName);
                    var mir = mr.Results.First(r => r.MatrixItemName == dcsi.MatrixItemIdentifier.MatrixItemName);
                    var template = matrix.MatrixCostEstimateTemplateList.Items.Single(mcet => mcet.Id == matrixItem.MatrixCostEstimateTemplateId);
                    var miUsages = csiUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => new MatrixItemCodeAllocationValue(matrixItem, kvp.Value));
                    ProcessMatrixItem(context, template, mir, allocationStack, miUsages, dcsi.Quantity.GetValueOrDefault(), resourceSellRates, 0, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
                }
            }
        }

        /// <summary>
        /// Splits an item's spread sell total across the income allocations. For example, a total
        /// of 1000 with 0.6 and 0.3 gives 600 and 300, with 100 to the misallocation code. Percents
        /// of 0.7 and 0.5 give 700 and 500, with -200 to the misallocation code. Messages are
        /// always tagged as direct schedule.
        /// </summary>
        private void ProcessParentCostScheduleItemIncome(CodeSetResourceUsageCalculatorContext context, ICostScheduleItemCalculationResult csiResult, CodeAllocation[] csiAllocations, Dictionary<Guid, CostScheduleItemCodeAllocationValue> csiUsages, decimal sellTotal, List<ProjectMessage> projectMessages)
        {
            if (csiAllocations != null && csiAllocations.Any(a => a.IsIncome))
            {
                var allocations = csiAllocations.Where(a => a.IsIncome);

                foreach (var allocation in allocations)
                {
                    var income = sellTotal * allocation.Percent;
                    csiUsages[allocation.Code.Id].ApplyIncome(csiResult.Id, income);
                }

                // The Percent values are fractions, where a sum of 1.0 means the whole amount is
                // allocated.
                var totalIncomeAllocated = allocations.Sum(a => a.Percent);

                if (totalIncomeAllocated < 1.0M)
                {
                    var misallocatedIncome = sellTotal * (1.0M - totalIncomeAllocated);
                    csiUsages[context.MisallocationCode.Id].ApplyIncome(csiResult.Id, misallocatedIncome);
                    CreateProjectMessageForIncomeMisallocation(context, projectMessages, CostScheduleType.DirectCostSchedule, csiResult.LineNumber, misallocatedIncome);
                }

                if (totalIncomeAllocated > 1.0M)
                {
                    var misallocatedIncome = sellTotal * -(totalIncomeAllocated - 1.0M);
                    csiUsages[context.MisallocationCode.Id].ApplyIncome(csiResult.Id, misallocatedIncome);
                    CreateProjectMessageForIncomeMisallocation(context, projectMessages, CostScheduleType.DirectCostSchedule, csiResult.LineNumber, misallocatedIncome);
                }
            }
            else
            {
                // With no income allocations at all, the whole amount goes to the misallocation
                // code, and the message carries no line number.
                var mu = csiUsages[context.MisallocationCode.Id];
                mu.ApplyIncome(csiResult.Id, sellTotal);
                CreateProjectMessageForIncomeMisallocation(context, projectMessages, sellTotal);
            }
        }

        /// <summary>
        /// Collects, per resource id, the quantities that markup lines add on top of a line. The
        /// factors scale template or group quantities to actual use; the defaults of 1.0 leave them
        /// as they are.
        /// </summary>
        private IDictionary<Guid, decimal> GetMarkupResourceQuantities(ICostEstimateLineCalculationResult line, IEnumerable<ICostEstimateLineCalculationResult> lineResults, decimal parentLineQuantity = 1.0M, decimal parentBaseQuantity = 1.0M)
        {
            var markupQuantities = new Dictionary<Guid, decimal>();
            GetMarkupResourceQuantities(line, lineResults, parentLineQuantity, parentBaseQuantity, markupQuantities, new Dictionary<Guid, HashSet<Guid>>());
            return markupQuantities;
        }

        /// <summary>
        /// For each line that references this line, adds its referenced resource quantities scaled
        /// as value / parentBaseQuantity * parentLineQuantity. For example, 5 with base 2 and line
        /// quantity 3 adds 7.5. It then recurses so markups on markups are included, and
        /// accountedFor keeps any pair from being counted twice.
        /// </summary>
        private void GetMarkupResourceQuantities(ICostEstimateLineCalculationResult line, IEnumerable<ICostEstimateLineCalculationResult> lineResults, decimal parentLineQuantity, decimal parentBaseQuantity, IDictionary<Guid, decimal> markupQuantities, IDictionary<Guid, HashSet<Guid>> accountedFor)
        {
            // Excluded markup lines contribute nothing, and ordering by line number keeps the
            // summation order stable.
            var references = lineResults.Where(r => r.ReferencedLineResourceUsage.ContainsKey(line.Id) && !r.IsExcluded).OrderBy(l => l.LineNumber).ToArray();

            if (!accountedFor.ContainsKey(line.Id))
                accountedFor.Add(line.Id, new HashSet<Guid>());

            foreach (var markupLine in references)
            {
                if (accountedFor[line.Id].Contains(markupLine.Id))
                {
                    continue;
                }

                var refCountResourceUsage = markupLine.ReferencedLineResourceUsage[line.Id];

                foreach (var res in refCountResourceUsage.ResourceQuantities)
                {
                    // A parentBaseQuantity of zero makes this decimal division throw
                    // DivideByZeroException.
                    var q = (res.Value / parentBaseQuantity) * parentLineQuantity;
                    if (markupQuantities.ContainsKey(res.Key))
                        markupQuantities[res.Key] += q;
                    else
                        markupQuantities.Add(res.Key, q);
                }

                accountedFor[line.Id].Add(markupLine.Id);
                GetMarkupResourceQuantities(markupLine, lineResults, parentLineQuantity, parentBaseQuantity, markupQuantities, accountedFor);
            }
        }

        /// <summary>
        /// Allocates markup quantities for the resources they name. Group resources in the markups
        /// are skipped, and the rest are processed at level 0 with no further markups; every key
        /// must exist in ResourcesById.
        /// </summary>
        private void ApplyMarkups(CodeSetResourceUsageCalculatorContext context, IDictionary<Guid, decimal> markups, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, CodeAllocationValueAccumulator> resourceUsages, IDictionary<Guid, decimal> resourceSellRates, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            if (markups == null) return;

            foreach (var resourceQty in markups)
            {
                var resource = context.ResourcesById[resourceQty.Key];

                if (resource.ResourceType != ResourceType.Group)
                    ProcessResource(context, resource, allocationStack, resourceUsages, resourceQty.Value, resourceSellRates, null, 0, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
            }
        }

        /// <summary>
        /// Allocates one resource quantity. Resource-level allocations are pushed first. A group
        /// resource is expanded through its own cost estimate and then gets its markups; any other
        /// resource has its cost allocated, and its income only when sell rates are present.
        /// </summary>
        private void ProcessResource(CodeSetResourceUsageCalculatorContext context, IResource resource, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, CodeAllocationValueAccumulator> resourceUsages, decimal resourceQuantity, IDictionary<Guid, decimal> resourceSellRates, IDictionary<Guid, decimal> markups, int currentGroupResourceAccumulationLevel, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            var resourceAllocations = context.Allocations.GetResourceAllocations(resource.Name);
            var pushedAllocation = allocationStack.PushAllocations(resourceAllocations);

            // For groups, the markups are applied after the expansion through ApplyMarkups. For
            // other resources, only the markup entry for this same resource id is added to the
            // quantity, and markup entries for other resources are not used on this path.
            if (resource.ResourceType == ResourceType.Group)
            {
                // The resource is fetched again by name and cast, so the name must map to an
                // IGroupResource with an IGroupResourceCalculationResult.
                var groupResource = (IGroupResource)context.ResourcesByName[resource.Name];
                var grResult = (IGroupResourceCalculationResult)context.ResourceResultsByName[resource.Name];

                var grResourceUsages = resourceUsages;

                // While the level is within the configured maximum, each accumulator is wrapped in
                // a group level so the group's share is recorded separately; deeper groups pass
                // the outer accumulators through. The dynamic cast makes the runtime type of the
                // value choose the constructor overload.
                if (currentGroupResourceAccumulationLevel <= context.MaxGroupResourceUsageAccumulationLevel)
                    grResourceUsages = resourceUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (CodeAllocationValueAccumulator)new GroupResourceCodeAllocationValue(groupResource, (dynamic)kvp.Value));

                // The level goes up by one per group nesting; for example, with a maximum of 1,
                // levels 0 and 1 are wrapped and level 2 accumulates into its parent.
                ProcessGroupResource(context, groupResource, grResult, allocationStack, grResourceUsages, resourceQuantity, resourceSellRates, currentGroupResourceAccumulationLevel + 1, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);

                // account for markups
                ApplyMarkups(context, markups, allocationStack, grResourceUsages, resourceSellRates, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
            }
            else
            {
                // account for markups
                if (markups != null && markups.ContainsKey(resource.Id))
                    resourceQuantity += markups[resource.Id];

                // Units-per-unit data is passed only when the context asks for it and the resource
                // is an IBaseResource; otherwise null.
                var unitsPerUnit = context.CalcResourceUnitsPerUnit ? (resource as IBaseResource)?.UnitsPerUnit : null;

                // allocate costs
                var costAllocs = allocationStack.FirstOrDefault(alloc => alloc.Any(a => a.IsCost));
                // The array comes from the first stack entry, from the top, that has any cost
                // allocation, so resource allocations override line allocations, which override
                // item allocations. Null means none was found and everything goes to the
                // misallocation code.
                ProcessResourceCost(context, resource, resourceUsages, resourceQuantity, costAllocs, unitsPerUnit, costScheduleType, scheduleLineNumber, projectMessages);

                // allocate income
                if (resourceSellRates != null)
                {
                    // Income allocations are found the same way, independently of cost, so a level
                    // may decide income but not cost, or the reverse.
                    var incomeAllocs = allocationStack.FirstOrDefault(alloc => alloc.Any(a => a.IsIncome));
                    ProcessResourceIncome(context, resource, resourceUsages, resourceQuantity, incomeAllocs, resourceSellRates, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
                }
            }

            // Pops the resource-level allocations so sibling resources do not inherit them.
            if (pushedAllocation) allocationStack.Pop();
        }

        /// <summary>
        /// Splits a quantity by the cost allocations' percents. For example, 10 with 0.5 and 0.3
        /// gives 5 and 3, plus 2 to the misallocation code with a line message. Percents of 0.8 and
        /// 0.4 give 8 and 4, plus -2 to the misallocation code.
        /// </summary>
        private void ProcessResourceCost(CodeSetResourceUsageCalculatorContext context, IResource resource, IDictionary<Guid, CodeAllocationValueAccumulator> resourceUsages, decimal resourceQuantity, CodeAllocation[] costAllocations, IEnumerable<IResourceUnitPerUnit> unitsPerUnit, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages)
        {
            // The array may also hold income entries, so only cost entries are used and summed.
            if (costAllocations != null)
            {
                var allocations = costAllocations.Where(a => a.IsCost);

                foreach (var allocation in allocations)
                {
                    var quantity = resourceQuantity * allocation.Percent;
                    var usage = resourceUsages[allocation.Code.Id];
                    usage.Accumulate(resource, quantity, unitsPerUnit);
                }

                var totalQuantityAllocated = allocations.Sum(a => a.Percent);

                if (totalQuantityAllocated < 1.0M)
                {
                    var quantity = resourceQuantity * (1.0M - totalQuantityAllocated);

                    var usage = resourceUsages[context.MisallocationCode.Id];
                    usage.Accumulate(resource, quantity, unitsPerUnit);
                    CreateProjectMessageForCostMisallocation(context, projectMessages, costScheduleType, scheduleLineNumber, quantity);
                }

                if (totalQuantityAllocated > 1.0M)
                {
                    var quantity = -1.0M * resourceQuantity * (totalQuantityAllocated - 1.0M);

                    var usage = resourceUsages[context.MisallocationCode.Id];
                    usage.Accumulate(resource, quantity, unitsPerUnit);
                    CreateProjectMessageForCostMisallocation(context, projectMessages, costScheduleType, scheduleLineNumber, quantity);
                }
            }
            else
            {
                // With no cost allocations anywhere on the stack, the full quantity goes to the
                // misallocation code and a code-set-level message is raised when it is nonzero.
                var usage = resourceUsages[context.MisallocationCode.Id];
                usage.Accumulate(resource, resourceQuantity, unitsPerUnit);
                CreateProjectMessageForCostMisallocation(context, projectMessages, resourceQuantity);
            }
        }

        /// <summary>
        /// Splits income the same way as cost. Each share is a fraction of the resource quantity,
        /// passed with the resource's sell rate to ApplyIncome under the effective parent item's
        /// id, and the amount ApplyIncome returns is then carried to the child-item usage.
        /// </summary>
        private void ProcessResourceIncome(CodeSetResourceUsageCalculatorContext context, IResource resource, IDictionary<Guid, CodeAllocationValueAccumulator> resourceUsages, decimal resourceQuantity, CodeAllocation[] incomeAllocs, IDictionary<Guid, decimal> resourceSellRates, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            decimal resourceSellRate;
            // A resource with no rate in the dictionary gets a rate of zero instead of throwing.
            resourceSellRate = resourceSellRates.TryGetValue(resource.Id, out resourceSellRate)
                ? resourceSellRate
                : decimal.Zero;

            if (incomeAllocs != null)
            {
                var allocations = incomeAllocs.Where(a => a.IsIncome);

                foreach (var allocation in allocations)
                {
                    var income = resourceQuantity * allocation.Percent;
                    var usage = resourceUsages[allocation.Code.Id];

                    // The returned amount, not the quantity share, drives the child-item income
                    // ratio.
                    decimal incomeAllocated = usage.ApplyIncome(parentItemContext.EffectiveParentItem.Id, income, resourceSellRate);
                    ProcessIncomeForChildItemResourceUsage(incomeAllocated, parentItemContext, usage, resourceSellRates, context.ResourcesById);
                }

                var totalIncomeAllocated = allocations.Sum(a => a.Percent);

                if (totalIncomeAllocated < 1.0M)
                {
                    var income = resourceQuantity * (1.0M - totalIncomeAllocated);

                    var usage = resourceUsages[context.MisallocationCode.Id];
                    decimal incomeAllocated = usage.ApplyIncome(parentItemContext.EffectiveParentItem.Id, income, resourceSellRate);
                    ProcessIncomeForChildItemResourceUsage(incomeAllocated, parentItemContext, usage, resourceSellRates, context.ResourcesById);
                    CreateProjectMessageForIncomeMisallocation(context, projectMessages, costScheduleType, scheduleLineNumber, income);
                }

                if (totalIncomeAllocated > 1.0M)
                {
                    var income = -1.0M * resourceQuantity * (totalIncomeAllocated - 1.0M);

                    var usage = resourceUsages[context.MisallocationCode.Id];
                    decimal incomeAllocated = usage.ApplyIncome(parentItemContext.EffectiveParentItem.Id, income, resourceSellRate);
                    ProcessIncomeForChildItemResourceUsage(incomeAllocated, parentItemContext, usage, resourceSellRates, context.ResourcesById);
                    CreateProjectMessageForIncomeMisallocation(context, projectMessages, costScheduleType, scheduleLineNumber, income);
                }
            }
            else
            {
                // With no income allocations anywhere on the stack, the full quantity goes to the
                // misallocation code.
                var usage = resourceUsages[context.MisallocationCode.Id];
                decimal incomeAllocated = usage.ApplyIncome(parentItemContext.EffectiveParentItem.Id, resourceQuantity, resourceSellRate);
                ProcessIncomeForChildItemResourceUsage(incomeAllocated, parentItemContext, usage, resourceSellRates, context.ResourcesById);
                CreateProjectMessageForIncomeMisallocation(context, projectMessages, resourceQuantity);
            }
        }

        /// <summary>
        /// When the parent's spread has a sell total, scales the child item's own resource usage by
        /// incomeAllocated over the parent's non-group cost estimate usage valued at sell rates.
        /// For example, a parent with Labor 10 at rate 50 (total 500) and 250 allocated gives a
        /// ratio of 0.5, so a child Labor of 4 applies 2 at rate 50.
        /// </summary>
        private void ProcessIncomeForChildItemResourceUsage(decimal incomeAllocated, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext, CodeAllocationValueAccumulator usage, IDictionary<Guid, decimal> resourceSellRates, IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            if (parentItemContext.EffectiveParentItemSpreadResult.SellTotal.HasValue)
            {
                // Group resources are left out so their contents are not valued twice. Every
                // non-group resource here must have a sell rate, since the indexer throws
                // KeyNotFoundException when one is missing.
                var parentItemLaborOtherUsageSellTotal = parentItemContext.EffectiveParentItemCalculationResult.CostEstimateResourceUsage.ResourceQuantities.Where(rq => resourcesById[rq.Key].ResourceType != ResourceType.Group).Sum(rq => rq.Value * resourceSellRates[rq.Key]);
                // A near-zero parent total gives a ratio of 0 instead of dividing by it.
                var parentItemToChildItemSellRatio = parentItemLaborOtherUsageSellTotal.IsApproxZero() ? 0M : incomeAllocated / parentItemLaborOtherUsageSellTotal;

                foreach (var resourceUsageKeyValue in parentItemContext.ChildItemResourceUsage.ResourceQuantities.Where(rq => resourcesById[rq.Key].ResourceType != ResourceType.Group))
                {
                    var resourceSellRate = resourceSellRates[resourceUsageKeyValue.Key];
                    var resourceQuantity = resourceUsageKeyValue.Value;

                    usage.ApplyIncome(parentItemContext.EffectiveParentItem.Id, resourceQuantity * parentItemToChildItemSellRatio, resourceSellRate);
                }
            }
        }

        /// <summary>
        /// Expands a matrix item through its template's cost estimate. Each line's resource
        /// quantity is scaled from template units to the item quantity, with markups scaled the
        /// same way; lines without a resource, with an unknown resource, or without a quantity for
        /// it are skipped. No allocations are pushed for matrix lines.
        /// </summary>
        private void ProcessMatrixItem(CodeSetResourceUsageCalculatorContext context, MatrixCostEstimateTemplate matrixCostEstimateTemplate, IMatrixItemCalculationResult matrixItemResult, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, MatrixItemCodeAllocationValue> matrixItemResourceUsages, decimal itemQuantity, IDictionary<Guid, decimal> resourceSellRates, int currentGroupResourceAccumulationLevel, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            var costEstimateLineUsages = matrixItemResourceUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => new CostEstimateCodeAllocationValue(matrixCostEstimateTemplate.CostEstimate, kvp.Value));
            var costEstimateLinesById = matrixCostEstimateTemplate.CostEstimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber, l => l);

            // Without a cost estimate result the matrix item contributes nothing.
            if (matrixItemResult.CostEstimateCalculationResult == null)
                return;

            foreach (var miCelResult in matrixItemResult.CostEstimateCalculationResult.LineResults)
            {
                var miCel = costEstimateLinesById[miCelResult.LineNumber];

                if (miCel.ResourceName.IsNullOrWhiteSpace())
                    continue;

                if (!context.ResourcesByName.ContainsKey(miCel.ResourceName))
                    continue;

                var resource = context.ResourcesByName[miCel.ResourceName];

                if (!miCelResult.ResourceUsage.ResourceQuantities.ContainsKey(resource.Id))
                    continue;

                // Scales from template units to item units; for example, a template for 4 units
                // with 20 of a resource and an item quantity of 10 gives 20 / 4 * 10 = 50. A
                // template quantity of zero throws DivideByZeroException.
                var resourceQuantity = miCelResult.ResourceUsage.ResourceQuantities[resource.Id] / matrixCostEstimateTemplate.Quantity * itemQuantity;
                var miCelValues = costEstimateLineUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (CodeAllocationValueAccumulator)new CostEstimateLineCodeAllocationValue(miCel, kvp.Value));
                var markupQuantities = GetMarkupResourceQuantities(miCelResult, matrixItemResult.CostEstimateCalculationResult.LineResults, itemQuantity, matrixCostEstimateTemplate.Quantity);
                ProcessResource(context, resource, allocationStack, miCelValues, resourceQuantity, resourceSellRates, markupQuantities, currentGroupResourceAccumulationLevel, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);
            }
        }

        /// <summary>
        /// Expands a group resource through its cost estimate. Each line pushes its own
        /// allocations, scales its resource quantity by the outer quantity over the group's
        /// BaseQuantity, and is processed with matching markups. The result's
        /// CostEstimateCalculationResult is used without a null check.
        /// </summary>
        private void ProcessGroupResource(CodeSetResourceUsageCalculatorContext context, IGroupResource parentGroupResource, IGroupResourceCalculationResult parentGrResult, Stack<CodeAllocation[]> allocationStack, IDictionary<Guid, CodeAllocationValueAccumulator> parentGroupResourceUsages, decimal costEstimateLineQuantity, IDictionary<Guid, decimal> resourceSellRates, int currentGroupResourceAccumulationLevel, CostScheduleType costScheduleType, int scheduleLineNumber, List<ProjectMessage> projectMessages, CodeSetResourceUsageCalculatorEffectiveParentItemContext parentItemContext)
        {
            IDictionary<Guid, CostEstimateCodeAllocationValue> geCelUsages = null;

            // Estimate-level accumulators are only built within the configured level limit; beyond
            // it the parent's accumulators receive the values directly.
            if (currentGroupResourceAccumulationLevel <= context.MaxGroupResourceUsageAccumulationLevel)
                geCelUsages = parentGroupResourceUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => new CostEstimateCodeAllocationValue(parentGroupResource.CostEstimate, (dynamic)kvp.Value));

            var grCels = parentGroupResource.CostEstimate.Lines.ToDictionaryWithCapacity(l => l.LineNumber, l => l);

            foreach (var grCelResult in parentGrResult.CostEstimateCalculationResult.LineResults)
            {
                var grCel = grCels[grCelResult.LineNumber];

                if (grCel.ResourceName.IsNullOrWhiteSpace())
                    continue;

                if (!context.ResourcesByName.ContainsKey(grCel.ResourceName))
                    continue;

                var resource = context.ResourcesByName[grCel.ResourceName];

                if (!grCelResult.ResourceUsage.ResourceQuantities.ContainsKey(resource.Id))
                    continue;

                var grAllocs = context.Allocations.GetGroupResourceCostEstimateLineAllocations(parentGroupResource.Name, grCelResult.Id);
                var pushedAllocation = allocationStack.PushAllocations(grAllocs);

                var resourceQuantity = grCelResult.ResourceUsage.ResourceQuantities[resource.Id];
                // For example, a group with BaseQuantity 1 needing 0.5 of labour per unit, used 8
                // times, allocates 4; a BaseQuantity of zero throws DivideByZeroException.
                var quantity = resourceQuantity / parentGroupResource.BaseQuantity * costEstimateLineQuantity;

                var grResourceUsages = parentGroupResourceUsages;

                if (geCelUsages != null)
                    grResourceUsages = geCelUsages.ToDictionaryWithCapacity(kvp => kvp.Key, kvp => (CodeAllocationValueAccumulator)new CostEstimateLineCodeAllocationValue(grCel, kvp.Value));

                var markupQuantities = GetMarkupResourceQuantities(grCelResult, parentGrResult.CostEstimateCalculationResult.LineResults, costEstimateLineQuantity, parentGroupResource.BaseQuantity);

                // Passes the level unchanged; ProcessResource adds one only if this resource is
                // itself a group.
                ProcessResource(context, resource, allocationStack, grResourceUsages, quantity, resourceSellRates, markupQuantities, currentGroupResourceAccumulationLevel, costScheduleType, scheduleLineNumber, projectMessages, parentItemContext);

                // Pops this line's group allocations before the next line.
                if (pushedAllocation) allocationStack.Pop();
            }
        }

        /// <summary>
        /// Used when no cost allocations exist anywhere on the stack; a zero amount raises no
        /// message.
        /// </summary>
        private void CreateProjectMessageForCostMisallocation(CodeSetResourceUsageCalculatorContext context, List<ProjectMessage> projectMessages, decimal amount)
        {
            if (amount != decimal.Zero)
                projectMessages.Add(new CodeSetMisallocatedCostProjectMessage(context.CodeSet.Name, context.CodeSet.Id));
        }

        /// <summary>
        /// Used when no income allocations exist at all; a zero amount raises no message.
        /// </summary>
        private void CreateProjectMessageForIncomeMisallocation(CodeSetResourceUsageCalculatorContext context, List<ProjectMessage> projectMessages, decimal amount)
        {
            if (amount != decimal.Zero)
                projectMessages.Add(new CodeSetMisallocatedIncomeProjectMessage(context.CodeSet.Name, context.CodeSet.Id));
        }

        /// <summary>
        /// Raises a line-specific message for cost left unallocated or over-allocated, choosing the
        /// direct or overhead message type by schedule type.
        /// </summary>
        private void CreateProjectMessageForCostMisallocation(CodeSetResourceUsageCalculatorContext context, List<ProjectMessage> projectMessages, CostScheduleType costScheduleType, int scheduleLineNumber, decimal amount)
        {
            if (amount != decimal.Zero)
            {
                if (costScheduleType == CostScheduleType.DirectCostSchedule)
                    projectMessages.Add(new CodeSetMisallocatedDirectScheduleCostProjectMessage(context.CodeSet.Name, context.CodeSet.Id, scheduleLineNumber));
                else
                    projectMessages.Add(new CodeSetMisallocatedOverheadScheduleCostProjectMessage(context.CodeSet.Name, context.CodeSet.Id, scheduleLineNumber));
            }
        }

        /// <summary>
        /// Income counterpart of the method above; a zero amount raises no message.
        /// </summary>
        private void CreateProjectMessageForIncomeMisallocation(CodeSetResourceUsageCalculatorContext context, List<ProjectMessage> projectMessages, CostScheduleType costScheduleType, int scheduleLineNumber, decimal amount)
        {
            if (amount != decimal.Zero)
            {
                if (costScheduleType == CostScheduleType.DirectCostSchedule)
                    projectMessages.Add(new CodeSetMisallocatedDirectScheduleIncomeProjectMessage(context.CodeSet.Name, context.CodeSet.Id, scheduleLineNumber));
                else
                    projectMessages.Add(new CodeSetMisallocatedOverheadScheduleIncomeProjectMessage(context.CodeSet.Name, context.CodeSet.Id, scheduleLineNumber));
            }
        }
    }
}
