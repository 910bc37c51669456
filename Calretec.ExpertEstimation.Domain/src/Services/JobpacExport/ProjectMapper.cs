/*
 * Turns one project's direct and overhead cost schedules, with their calculation results, spread
 * results, resources and an optional code set, into a flat array of export rows. Map calls
 * MapRows, which loads and indexes everything and then runs MapScheduleItemRows over visible
 * direct items, then overhead items, then hidden direct items. Each kept item gives a header row,
 * then either an extra provisional-sum row or rows for its group resource's cost estimate, its own
 * cost estimate lines and its item resource; group resources inside estimates are expanded
 * recursively through MapCostEstimate. A running sequence number, a provisional-sum counter and a
 * map from item id to sequence number are shared by all three passes, and a per-item stack of code
 * allocations supplies each row's cost code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Jobpac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    /// <summary>
    /// Keeps no per-export state in fields: counters, lookups and the allocation stack are locals
    /// of MapRows or MapScheduleItemRows, passed down as parameters or by ref, so repeated calls to
    /// Map start from zero each time.
    /// </summary>
    public class ProjectMapper : IProjectMapper
    {
        /// <summary>
        /// The shown code only reads these repositories, each once per export, through
        /// GetForRead(projectId, true) in MapRows; the formula translator is used only to expand
        /// cost estimate line formulas into row descriptions.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IFormulaTranslatorDomainService _formulaTranslatorDomainService;

        public ProjectMapper(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            ICodeSetRepository codeSetRepository,
            IFormulaTranslatorDomainService formulaTranslatorDomainService)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _codeSetRepository = codeSetRepository;
            _formulaTranslatorDomainService = formulaTranslatorDomainService;
        }

        /// <summary>
        /// The returned model carries only the row array; when codeSetId is null no code set is
        /// chosen, and the code set's allocations are what cost codes are taken from.
        /// </summary>
        public JobpacExportModel Map(Guid projectId, Guid? codeSetId, ResourceType convertOtherResourceTypeTo)
        {
            return new JobpacExportModel
            {
                Rows = MapRows(projectId, codeSetId, convertOtherResourceTypeTo),
            };
        }

        #region mapping

        /// <summary>
        /// Loads every schedule and result set for the project, builds name and id lookups, then
        /// appends rows in three passes that share one sequence counter, so sequence numbers run 1,
        /// 2, 3… across the whole export without restarting between schedules.
        /// </summary>
        private JobpacExportRowModel[] MapRows(Guid projectId, Guid? codeSetId, ResourceType convertOtherResourceTypeTo)
        {
            // ReSharper disable PossibleMultipleEnumeration
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, true);
            // ToDictionary throws ArgumentException if two resources share a name, so resource
            // names must be unique within the project; the cast lets the same dictionary type
            // serve item, line and group lookups.
            var resourcesByName = resourceSchedule.Resources.ToDictionary(r => r.Name, r => (IResource)r);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, true);
            var resourceResultsByName = resourceScheduleCalculationResults.ResourceResults.ToDictionary(r => r.Name);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, true);
            // The item-by-parent map is consulted only to learn whether an item has children,
            // which decides its ItemNumber and its PARENT heading.
            var directCostScheduleByParentId = directCostSchedule.Items.GetItemsByEffectiveParentId();
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, true);
            // Casting to the shared result interface lets direct and overhead results go through
            // the same MapScheduleItemRows signature.
            var directCostScheduleResultsById = directCostScheduleCalculationResults.Items.ToDictionary(r => r.Id, r => (ICostScheduleItemCalculationResult)r);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId, true);
            var overheadCostScheduleByParentId = overheadCostSchedule.Items.GetItemsByEffectiveParentId();
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId, true);
            var overheadCostScheduleResultsById = overheadCostScheduleCalculationResults.Items.ToDictionary(r => r.Id, r => (ICostScheduleItemCalculationResult)r);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId, true);
            var codeSets = _codeSetRepository.GetForRead(projectId, true);
            ICodeSet costCodeSet = null;
            if (codeSetId != null)
            {
                // Single throws InvalidOperationException unless exactly one code set in the
                // project has the requested id.
                costCodeSet = codeSets.Items.Single(cs => cs.Id == codeSetId.Value);
            }
            // ReSharper restore PossibleMultipleEnumeration

            var rows = new List<JobpacExportRowModel>();
            // sequenceNumber is incremented before each row is built, so the first row gets 1;
            // sequenceNumbersByItemId records the header row number of each exported item so child
            // items can point at their parent.
            var sequenceNumber = 0;
            var sequenceNumbersByItemId = new Dictionary<Guid, int>();
            // Counts provisional-sum rows across all passes, giving names "Prov Sum 1", "Prov Sum
            // 2" and so on.
            var provisionalSumNumber = 0;

            // All 'hidden' Cost Schedule Items are to appear after all non-hidden ones.
            var nonHiddenDirectCostScheduleItems = directCostSchedule.Items.Where(csi => !csi.IsHidden);
            // Both Where queries are lazy and are only enumerated inside MapScheduleItemRows,
            // after filtering out excluded items and ordering by LineNumber.
            var hiddenDirectCostScheduleItems = directCostSchedule.Items.Where(csi => csi.IsHidden);

            MapScheduleItemRows(nonHiddenDirectCostScheduleItems, true, convertOtherResourceTypeTo, costCodeSet, directCostScheduleResultsById, spreadResults, resourcesByName, resourceResultsByName, directCostScheduleByParentId, sequenceNumbersByItemId, rows, ref provisionalSumNumber, ref sequenceNumber);
            // Overhead items are exported between the visible and hidden direct items, and all of
            // them are passed with isDirectCostSchedule false, which gives them ItemCode "9000".
            MapScheduleItemRows(overheadCostSchedule.Items, false, convertOtherResourceTypeTo, costCodeSet, overheadCostScheduleResultsById, spreadResults, resourcesByName, resourceResultsByName, overheadCostScheduleByParentId, sequenceNumbersByItemId, rows, ref provisionalSumNumber, ref sequenceNumber);
            MapScheduleItemRows(hiddenDirectCostScheduleItems, true, convertOtherResourceTypeTo, costCodeSet, directCostScheduleResultsById, spreadResults, resourcesByName, resourceResultsByName, directCostScheduleByParentId, sequenceNumbersByItemId, rows, ref provisionalSumNumber, ref sequenceNumber);

            return rows.ToArray();
        }

        /// <summary>
        /// Emits the rows for one schedule's items in LineNumber order, skipping excluded and
        /// summation items, and gives each item a fresh allocation stack seeded with that item's
        /// own code allocations.
        /// </summary>
        private void MapScheduleItemRows(
            IEnumerable<ICostScheduleItem> items,
            bool isDirectCostSchedule,
            ResourceType convertOtherResourceTypeTo,
            ICodeSet costCodeSet,
            Dictionary<Guid, ICostScheduleItemCalculationResult> costScheduleResultsById,
            SpreadResults spreadResults,
            Dictionary<string, IResource> resourcesByName,
            Dictionary<string, IResourceCalculationResult> resourceResultsByName,
            IDictionary<Guid, ICostScheduleItem[]> directCostScheduleByParentId,
            Dictionary<Guid, int> sequenceNumbersByItemId,
            List<JobpacExportRowModel> rows,
            ref int provisionalSumNumber,
            ref int sequenceNumber)
        {
            // ExcludedFromProject items never reach the output and their ids are never added to
            // sequenceNumbersByItemId.
            foreach (var costScheduleItem in items.Where(csi => !csi.ExcludedFromProject).OrderBy(csi => csi.LineNumber))
            {
                var result = costScheduleResultsById.ContainsKey(costScheduleItem.Id) ? costScheduleResultsById[costScheduleItem.Id] : null;
                // Because && binds tighter than ||, summation results are always skipped, while
                // effectively excluded results are skipped only for non-contributing items; a
                // contributing item stays even when excluded, and an item with no result at all is
                // still exported.
                if (result != null && (result.IsSummation || costScheduleItem.ItemType != CostScheduleItemType.Contributing && result.IsEffectivelyExcluded))
                {
                    continue;
                }
                // Both lookups use the direct-cost spread map, for overhead items too; an id with
                // no entry yields null, and the later spread code treats a null own spread as
                // zero.
                var spreadResult = spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.ContainsKey(costScheduleItem.Id) ? spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[costScheduleItem.Id] : null;
                var parentSpreadResult = spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.ContainsKey(costScheduleItem.EffectiveParentId) ? spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[costScheduleItem.EffectiveParentId] : null;
                // A new stack per item means allocations never leak from one item to the next; the
                // item-level allocations sit at the bottom, below resource and line allocations
                // pushed further down the call chain.
                var allocationStack = new Stack<CodeAllocation[]>();
                var costScheduleItemCodeAllocations = costCodeSet.GetCostScheduleItemCostAllocations(costScheduleItem.Id, isDirectCostSchedule);
                var pushedCostScheduleItemCodeAllocation = allocationStack.PushAllocations(costScheduleItemCodeAllocations);
                var costScheduleItemCostEstimateLineNumber = 0;
                MapScheduleItemRow(costScheduleItem, isDirectCostSchedule, result, spreadResult, costScheduleResultsById, parentSpreadResult, resourcesByName, resourceResultsByName, convertOtherResourceTypeTo, costCodeSet, directCostScheduleByParentId, sequenceNumbersByItemId, rows, allocationStack, ref provisionalSumNumber, ref costScheduleItemCostEstimateLineNumber, ref sequenceNumber);
                // PushAllocations reports whether it pushed anything, and the pop is made only in
                // that case so the stack stays balanced.
                if (pushedCostScheduleItemCodeAllocation)
                {
                    allocationStack.Pop();
                }
            }
        }

        /// <summary>
        /// Emits one item's header row and then, depending on the item, a provisional-sum row, or
        /// rows for its group resource estimate, its own cost estimate and its item resource, all
        /// numbered from the shared sequence counter.
        /// </summary>
        private void MapScheduleItemRow(
            ICostScheduleItem costScheduleItem,
            bool isDirectCostSchedule,
            ICostScheduleItemCalculationResult result,
            IDirectCostScheduleItemSpreadResult spreadResult,
            Dictionary<Guid, ICostScheduleItemCalculationResult> costScheduleResultsById,
            IDirectCostScheduleItemSpreadResult parentSpreadResult,
            IDictionary<string, IResource> resourcesByName,
            IDictionary<string, IResourceCalculationResult> resourceResultsByName,
            ResourceType convertOtherResourceTypeTo,
            ICodeSet costCodeSet,
            IDictionary<Guid, ICostScheduleItem[]> itemsByParentId,
            IDictionary<Guid, int> sequenceNumbersByItemId,
            ICollection<JobpacExportRowModel> rows,
            Stack<CodeAllocation[]> allocationStack,
            ref int provisionalSumNumber,
            ref int costScheduleItemCostEstimateLineNumber,
            ref int sequenceNumber)
        {
            // A non-blank ResourceName that is not in resourcesByName makes the indexer throw
            // KeyNotFoundException.
            IResource resource = !string.IsNullOrWhiteSpace(costScheduleItem.ResourceName) ? resourcesByName[costScheduleItem.ResourceName] : null;

            var resourceTypeString = "";
            var pushedCodeAllocations = false;
            if (resource != null)
            {
                // MapResourceType gives an empty string for group resources, so resource rows for
                // groups carry no type letter.
                resourceTypeString = MapResourceType(resource.ResourceType, convertOtherResourceTypeTo);

                var currentItemCodeAllocations = costCodeSet.GetResourceAllocations(resource.Name);
                // Resource allocations are pushed above the item allocations, so MapCostCode
                // prefers them for every row emitted while they are on the stack.
                pushedCodeAllocations = allocationStack.PushAllocations(currentItemCodeAllocations);
            }

            var directCostScheduleItem = costScheduleItem as IDirectCostScheduleItem;
            // Only direct items can be hidden; an overhead item, which fails the cast, is never
            // treated as hidden.
            var isHidden = directCostScheduleItem != null && directCostScheduleItem.IsHidden;

            // Built as a closure so the header row and the provisional-sum row are produced from
            // the same calculation, differing only in the sequence number passed in.
            Func<int, JobpacExportRowModel> rowMapper = seqNo =>
            {
                var estimatedTotal = new decimal();

                var sellRate = decimal.Zero;
                var marginSpread = decimal.Zero;
                if (spreadResult != null)
                {
                    sellRate = spreadResult.SellRate.GetValueOrDefault();
                    marginSpread = spreadResult.MarginSpread.TotalValue;
                }

                // For provisional items the provisional sum is used both as the total and as the
                // sell rate.
                if (costScheduleItem.Mode == CostScheduleItemMode.Provisional)
                {
                    estimatedTotal = directCostScheduleItem.ProvisionalSum.GetValueOrDefault();
                    sellRate = estimatedTotal;
                }
                else if (costScheduleItem.ItemType == CostScheduleItemType.Contributing && result != null)
                {
                    var quantity = result.Quantity.GetValueOrDefault();
                    estimatedTotal = quantity * result.EstimatedRate.GetValueOrDefault();
                    marginSpread = (sellRate * quantity) - estimatedTotal;
                }
                else if (result != null)
                {
                    estimatedTotal = result.EstimatedTotal.GetValueOrDefault();
                    if (!isDirectCostSchedule)
                    {
                        sellRate = result.EstimatedRate.GetValueOrDefault();
                    }
                }

                var description = CleanString(costScheduleItem.Description);
                if (isHidden)
                {
                    description = "[HIDDEN] " + description;
                }

                var overheadSpread = decimal.Zero;
                // A top-level item carries its own overhead spread plus hidden-item spread,
                // rounded; with no spread result it is zero.
                if (costScheduleItem.EffectiveParentId == Guid.Empty)
                {
                    overheadSpread = spreadResult != null ? Round(spreadResult.OverheadSpread.TotalValue + spreadResult.HiddenItemSpread.TotalValue) : decimal.Zero;
                }
                else if (result != null)
                {
                    var parentCostScheduleResult = costScheduleResultsById[costScheduleItem.EffectiveParentId];
                    var proprtionUsed = result.EstimatedTotal.GetValueOrDefault() / parentCostScheduleResult.EstimatedTotal.GetValueOrDefault(1);
                    overheadSpread = (parentSpreadResult.OverheadSpread.TotalValue * proprtionUsed) + (parentSpreadResult.HiddenItemSpread.TotalValue * proprtionUsed);
                    marginSpread = parentSpreadResult.MarginSpread.TotalValue * proprtionUsed;
                    sellRate = parentSpreadResult.SellRate.GetValueOrDefault() * proprtionUsed;
                }

                // A parent item exports its own sequence number as ItemNumber instead of its
                // stored item number.
                var hasChildren = itemsByParentId.ContainsKey(costScheduleItem.Id);
                // ParentSequenceNumber requires the parent's header row to have been emitted
                // earlier in this export, otherwise the dictionary indexer throws
                // KeyNotFoundException.
                return new JobpacExportRowModel
                {
                    SequenceNumber = seqNo,
                    ItemCode = isDirectCostSchedule && !isHidden ? string.Empty : "9000",
                    ItemNumber = hasChildren ? seqNo.ToString(CultureInfo.InvariantCulture) : costScheduleItem.ItemNumber,
                    Description = description,
                    MarginPercentNotUsed = "00000",
                    ResourceNotUsed = "",
                    Quantity = Round(costScheduleItem.Quantity),
                    Unit = costScheduleItem.Mode == CostScheduleItemMode.Provisional ? "PS" : costScheduleItem.Unit,
                    SellRateOrResourceRate = Round(sellRate),
                    Total = Round(estimatedTotal),
                    OverheadSpread = overheadSpread,
                    MarginSpread = Round(marginSpread),
                    CostCode = string.Empty,
                    ResourceType = string.Empty,
                    ResourceName = string.Empty,
                    InternalResourceName = string.Empty,
                    JobpacForecastingMethod = MapForecastingMethod(costScheduleItem),
                    ParentSequenceNumber = costScheduleItem.ParentId == Guid.Empty ? (int?)null : sequenceNumbersByItemId[costScheduleItem.ParentId],
                    JobpacHeading = MapHeading(costScheduleItem, itemsByParentId),
                    JobpacItemType = MapItemType(costScheduleItem),
                };
            };

            // The header row number is recorded after the row is added so that later children of
            // this item can find it through sequenceNumbersByItemId.
            var row = rowMapper(++sequenceNumber);
            rows.Add(row);
            sequenceNumbersByItemId.Add(costScheduleItem.Id, sequenceNumber);

            if (costScheduleItem.Mode == CostScheduleItemMode.Provisional)
            {
                var provisionalSumRow = rowMapper(++sequenceNumber);
                provisionalSumRow.CostEstimateLineNumber = 1;
                provisionalSumRow.ResourceName = "Prov Sum " + (++provisionalSumNumber);
                provisionalSumRow.InternalResourceName = provisionalSumRow.ResourceName;
                provisionalSumRow.Unit = "each"; // this is mandatory within jobpac
                rows.Add(provisionalSumRow);
            }
            else
            {
                // When the item's resource is a group, the group's own cost estimate is expanded
                // first, scaled from the group's base quantity to the item's calculated quantity;
                // a null item quantity makes those line quantities zero.
                var groupResource = resource as IGroupResource;
                if (groupResource != null)
                {
                    // The cast assumes a group resource always has a group calculation result
                    // under the same name.
                    var groupResourceCalculationResult = (IGroupResourceCalculationResult)resourceResultsByName[costScheduleItem.ResourceName];

                    if (groupResourceCalculationResult.CostEstimateCalculationResult != null)
                    {
                        MapCostEstimate(
                            convertOtherResourceTypeTo,
                            groupResource.CostEstimate,
                            groupResourceCalculationResult.CostEstimateCalculationResult,
                            costScheduleItem,
                            isDirectCostSchedule,
                            groupResource,
                            groupResource.BaseQuantity,
                            result?.Quantity,
                            null,
                            costCodeSet,
                            resourcesByName,
                            resourceResultsByName,
                            rows,
                            allocationStack,
                            ref costScheduleItemCostEstimateLineNumber,
                            ref sequenceNumber);
                    }
                }

                // The item's own estimate lines follow, with base quantity 1, no parent quantity,
                // no group and no prefix, so their quantities and totals come straight from the
                // line results.
                if (result != null && result.CostEstimateCalculationResult != null)
                {
                    MapCostEstimate(
                        convertOtherResourceTypeTo,
                        costScheduleItem.CostEstimate,
                        result.CostEstimateCalculationResult,
                        costScheduleItem,
                        isDirectCostSchedule,
                        null,
                        1,
                        null,
                        null,
                        costCodeSet,
                        resourcesByName,
                        resourceResultsByName,
                        rows,
                        allocationStack,
                        ref costScheduleItemCostEstimateLineNumber,
                        ref sequenceNumber);
                }

                // The item-resource row comes last, numbered after every estimate line, e.g. "4
                // ITEM RESOURCE" when three estimate lines preceded it, and repeats the header
                // row's quantity and total at the resource's calculated rate.
                if (resource != null)
                {
                    var resourceRow = new JobpacExportRowModel
                    {
                        SequenceNumber = ++sequenceNumber,
                        ItemCode = isDirectCostSchedule && !isHidden ? string.Empty : "9000",
                        ItemNumber = costScheduleItem.ItemNumber,
                        CostEstimateLineNumber = ++costScheduleItemCostEstimateLineNumber,
                        Description = costScheduleItemCostEstimateLineNumber + " ITEM RESOURCE",
                        MarginPercentNotUsed = "00000",
                        ResourceNotUsed = "",
                        Quantity = row.Quantity,
                        Unit = resource.Unit,
                        SellRateOrResourceRate = Round(resourceResultsByName[resource.Name].CalculatedRate),
                        Total = row.Total,
                        OverheadSpread = 0,
                        MarginSpread = 0,
                        CostCode = MapCostCode(allocationStack),
                        ResourceType = resourceTypeString,
                        ResourceName = resource.Name,
                        InternalResourceName = resource.Name,
                        JobpacForecastingMethod = string.Empty,
                        ParentSequenceNumber = null,
                        JobpacHeading = string.Empty,
                        JobpacItemType = string.Empty,
                    };
                    rows.Add(resourceRow);
                }
                // Removes the resource allocations pushed at the start so the stack again holds
                // only the item allocations.
                if (pushedCodeAllocations)
                {
                    allocationStack.Pop();
                }
            }
        }

        /// <summary>
        /// Emits one row per non-excluded line of a cost estimate in LineNumber order, pushes the
        /// matching code allocations around each line, and recurses into any line whose resource is
        /// a group.
        /// </summary>
        private void MapCostEstimate(
            ResourceType convertOtherResourceTypeTo,
            IUpdatableCostEstimate costEstimate,
            ICostEstimateCalculationResult result,
            ICostScheduleItem costScheduleItem,
            bool isDirectCostSchedule,
            IGroupResource parentGroupResource,
            decimal? baseQuantity,
            decimal? parentQuantity,
            string currentLevelPrefix,
            ICodeSet costCodeSet,
            IDictionary<string, IResource> resourcesByName,
            IDictionary<string, IResourceCalculationResult> resourceResultsByName,
            ICollection<JobpacExportRowModel> rows,
            Stack<CodeAllocation[]> allocationStack,
            ref int costScheduleItemCostEstimateLineNumber,
            ref int sequenceNumber)
        {
            // ReSharper disable once PossibleMultipleEnumeration
            var costEstimateLineResultsByLineNumber = result.LineResults.ToDictionary(r => r.LineNumber);

            // Scoped to one estimate level, this map lets later lines find the rows of earlier
            // lines they reference for mark-up.
            var rowsByLineId = new Dictionary<Guid, JobpacExportRowModel>();
            foreach (var line in costEstimate.Lines.Where(cel => !cel.IsExcluded).OrderBy(l => l.LineNumber))
            {
                // Each non-excluded line must have a calculation result with the same LineNumber,
                // or the indexer throws KeyNotFoundException.
                var lineCalculationResult = costEstimateLineResultsByLineNumber[line.LineNumber];
                var pushedGroupResourceCodeAllocations = false;
                var pushedCostScheduleItemCodeAllocation = false;
                // Lines inside a group resource take allocations defined for that group's estimate
                // line; lines of the item's own estimate take allocations defined for that item
                // and line.
                if (parentGroupResource != null)
                {
                    var codeAllocations = costCodeSet.GetGroupResourceCostEstimateLineAllocations(parentGroupResource.Name, line.Id);
                    pushedGroupResourceCodeAllocations = allocationStack.PushAllocations(codeAllocations);
                }
                else
                {
                    var codeAllocations = costCodeSet.GetCostScheduleCostEstimateLineCostAllocations(costScheduleItem.Id, line.Id, isDirectCostSchedule);
                    pushedCostScheduleItemCodeAllocation = allocationStack.PushAllocations(codeAllocations);
                }
                var rowsForLine = MapCostEstimateLineRow(costScheduleItem, isDirectCostSchedule, line, lineCalculationResult, parentGroupResource, baseQuantity, parentQuantity, currentLevelPrefix, resourcesByName, resourceResultsByName, convertOtherResourceTypeTo, rows, rowsByLineId, allocationStack, ref costScheduleItemCostEstimateLineNumber, ref sequenceNumber);
                // Add throws ArgumentException if two lines share an id.
                rowsByLineId.Add(line.Id, rowsForLine);

                if (!string.IsNullOrWhiteSpace(line.ResourceName))
                {
                    if (resourcesByName[line.ResourceName] is IGroupResource lineResourceGroupResource)
                    {
                        var lineResourceGroupResourceCalculationResult = (IGroupResourceCalculationResult)resourceResultsByName[line.ResourceName];
                        MapCostEstimate(
                            convertOtherResourceTypeTo,
                            lineResourceGroupResource.CostEstimate,
                            lineResourceGroupResourceCalculationResult.CostEstimateCalculationResult,
                            costScheduleItem,
                            isDirectCostSchedule,
                            lineResourceGroupResource,
                            baseQuantity * lineResourceGroupResource.BaseQuantity,
                            (parentQuantity ?? 1) * (lineCalculationResult.CalculatedQuantity ?? 1),
                            currentLevelPrefix != null ? $"{currentLevelPrefix}{line.LineNumber}." : "GR",
                            costCodeSet,
                            resourcesByName,
                            resourceResultsByName,
                            rows,
                            allocationStack,
                            ref costScheduleItemCostEstimateLineNumber,
                            ref sequenceNumber);
                    }
                }

                // At most one of the two pushes happens per line, so a single pop restores the
                // stack.
                if (pushedGroupResourceCodeAllocations || pushedCostScheduleItemCodeAllocation)
                {
                    allocationStack.Pop();
                }
            }
        }

        /// <summary>
        /// Builds one estimate line's row, adds it to rows, and then applies any mark-up the line
        /// places on rows of earlier lines at the same level.
        /// </summary>
        private JobpacExportRowModel MapCostEstimateLineRow(
            ICostScheduleItem costScheduleItem,
            bool isDirectCostSchedule,
            ICostEstimateLine costEstimateLine,
            ICostEstimateLineCalculationResult result,
            IGroupResource parentGroupResource,
            decimal? baseQuantity,
            decimal? parentQuantity,
            string currentLevelPrefix,
            IDictionary<string, IResource> resourcesByName,
            IDictionary<string, IResourceCalculationResult> resourceResultsByName,
            ResourceType convertOtherResourceTypeTo,
            ICollection<JobpacExportRowModel> rows,
            IDictionary<Guid, JobpacExportRowModel> rowsByLineId,
            Stack<CodeAllocation[]> allocationStack,
            ref int costScheduleItemCostEstimateLineNumber,
            ref int sequenceNumber)
        {
            var hasResourceName = !string.IsNullOrWhiteSpace(costEstimateLine.ResourceName);
            IResource resource = null;
            IResourceCalculationResult resourceResult = null;
            var resourceTypeString = "";
            decimal quantity;
            decimal total;
            // Resource id by name is needed because ResourceUsage quantities are keyed by resource
            // id while rows hold resource names.
            var idsByName = resourcesByName.Values.ToDictionary(r => r.Name, r => r.Id);

            if (hasResourceName)
            {
                resource = resourcesByName[costEstimateLine.ResourceName];
                resourceResult = resourceResultsByName[costEstimateLine.ResourceName];
                resourceTypeString = MapResourceType(resource.ResourceType, convertOtherResourceTypeTo);
            }

            if (parentGroupResource != null)
            {
                // Inside a group the line quantity is scaled to the usage; e.g. calculated 10,
                // base 5, parent 3 gives 10 / 5 × 3 = 6, and the total is 6 × the resource rate; a
                // null or zero base quantity makes decimal division throw DivideByZeroException.
                quantity = (result.CalculatedQuantity ?? 0) / (baseQuantity ?? 0) * (parentQuantity ?? 0);

                total = quantity * (result.ResourceRate ?? 0);
            }
            else
            {
                quantity = result.CalculatedQuantity ?? 0;
                total = result.Total ?? 0;
            }

            var directCostScheduleItem = costScheduleItem as IDirectCostScheduleItem;
            var isHidden = directCostScheduleItem != null && directCostScheduleItem.IsHidden;
            // Inside a group, each row records the sequence number of the row that introduced the
            // group, read from a row already mapped at this level or, for the level's first line,
            // the current counter, which is that introducing row's number;
            // ProcessGroupResourceMarkUp finds group children by this value.
            var row = new JobpacExportRowModel
            {
                InternalParentGroupResourceSequenceNumber = parentGroupResource == null ? (int?)null : (rowsByLineId.Values.Select(r => r.InternalParentGroupResourceSequenceNumber).FirstOrDefault() ?? sequenceNumber),
                SequenceNumber = ++sequenceNumber,
                ItemCode = isDirectCostSchedule && !isHidden ? string.Empty : "9000",
                ItemNumber = costScheduleItem.ItemNumber,
                CostEstimateLineNumber = ++costScheduleItemCostEstimateLineNumber,
                Description = currentLevelPrefix + costEstimateLine.LineNumber.ToString(CultureInfo.InvariantCulture),
                MarginPercentNotUsed = "00000",
                ResourceNotUsed = "",
                Quantity = Round(quantity),
                Unit = resource != null ? resource.Unit : string.Empty,
                SellRateOrResourceRate = Round(result.ResourceRate),
                OverheadSpread = 0,
                MarginSpread = 0,
                ResourceType = resourceTypeString,
                ResourceName = costEstimateLine.ResourceName ?? string.Empty,
                InternalResourceName = costEstimateLine.ResourceName ?? string.Empty,
                JobpacForecastingMethod = resource == null ? "CM" : string.Empty, // corner case when description is contained in 2nd level -> group resource -> cost estimate 
                ParentSequenceNumber = null,
                JobpacHeading = resource == null ? "TEXT" : string.Empty, // corner case when description is contained in 2nd level -> group resource -> cost estimate 
                JobpacItemType = string.Empty,
            };

            // A group line becomes a text heading showing the group name, its calculated rate and
            // unit, with no total or cost code, since its priced lines follow as separate rows.
            if (resource != null && resource.ResourceType == ResourceType.Group)
            {
                // corner case when description is contained in 2nd level -> group resource -> cost estimate 
                row.Description += $" GR {resource.Name} (BR {Round(resourceResult.CalculatedRate)} / {resource.Unit})";
                // ResourceName is blanked for export while InternalResourceName keeps the group
                // name, which mark-up handling later uses to recognise the row as a group.
                row.ResourceName = string.Empty;
                row.JobpacForecastingMethod = "CM";
                row.JobpacHeading = "TEXT";
            }
            else
            {
                // Only rows with a non-group resource get a cost code; lines without a resource
                // export the total but no code.
                row.Total = Round(total);
                row.CostCode = resource != null ? MapCostCode(allocationStack) : string.Empty;
            }

            // The formula is appended with the values of its referenced defines injected by the
            // translator service.
            if (!string.IsNullOrWhiteSpace(costEstimateLine.Formula))
            {
                row.Description += " =" + _formulaTranslatorDomainService.InjectReferenceValues(costEstimateLine.Formula, result.ReferencedDefines);
            }
            if (!string.IsNullOrWhiteSpace(costEstimateLine.Description))
            {
                row.Description += " " + costEstimateLine.Description;
            }

            // Stripping control characters applies to the whole composed description, including
            // the formula and line description text.
            row.Description = CleanString(row.Description);

            rows.Add(row);

            // Each entry names an earlier line by id and the extra resource quantities this line
            // places on it; group rows pass the usage to their child rows, other rows receive it
            // directly, and rows without a resource are skipped.
            foreach (var referenced in result.ReferencedLineResourceUsage)
            {
                // The referenced line must already have a row at this estimate level, or the
                // indexer throws KeyNotFoundException.
                var referencedRow = rowsByLineId[referenced.Key];
                if (string.IsNullOrWhiteSpace(referencedRow.InternalResourceName))
                {
                    continue;
                }
                var referencedRowResourceResult = resourceResultsByName[referencedRow.InternalResourceName];
                if (referencedRowResourceResult.ResourceType == ResourceType.Group)
                {
                    ProcessGroupResourceMarkUp(rows, referencedRow, referenced.Value, resourceResultsByName, idsByName);
                }
                else
                {
                    ApplyMarkUp(referenced.Value, referencedRow, referencedRowResourceResult, idsByName);
                }
            }

            return row;
        }

        /// <summary>
        /// Adds a mark-up quantity to a resource row and records the original quantity and
        /// percentage in its description; e.g. quantity 20 and mark-up 5 give 0.25 × 100 = 25%,
        /// quantity 25 and a total raised by 5 × the calculated rate.
        /// </summary>
        private static void ApplyMarkUp(ResourceUsage referencedLineResourceUsage, JobpacExportRowModel referencedRow, IResourceCalculationResult referencedRowResourceResult, Dictionary<string, Guid> resourceIdsByName)
        {
            var markUp = referencedLineResourceUsage.ResourceQuantities[resourceIdsByName[referencedRow.ResourceName]];
            // The ratio is rounded to four places before being scaled to a percentage; a zero row
            // quantity makes the division throw DivideByZeroException.
            var percent = Round(markUp / referencedRow.Quantity) * 100;
            referencedRow.Description += $" (OQ {referencedRow.Quantity}), {percent}%";
            referencedRow.Quantity += markUp;
            referencedRow.Total += markUp * referencedRowResourceResult.CalculatedRate;
        }

        /// <summary>
        /// Applies one usage to every priced row under a group row, matched through
        /// InternalParentGroupResourceSequenceNumber, descending into nested groups recursively.
        /// </summary>
        private static void ProcessGroupResourceMarkUp(ICollection<JobpacExportRowModel> rows, JobpacExportRowModel referencedRow, ResourceUsage referencedLineResourceUsage, IDictionary<string, IResourceCalculationResult> resourceResultsByName, Dictionary<string, Guid> resourceIdsByName)
        {
            var groupResourceChildRows = rows
                .Where(r => r.InternalParentGroupResourceSequenceNumber == referencedRow.SequenceNumber).OrderBy(r => r.SequenceNumber).ToArray();

            foreach (var groupResourceChildRow in groupResourceChildRows)
            {
                if (string.IsNullOrWhiteSpace(groupResourceChildRow.InternalResourceName))
                {
                    continue;
                }
                var groupResourceChildRowResourceResult = resourceResultsByName[groupResourceChildRow.InternalResourceName];
                if (groupResourceChildRowResourceResult.ResourceType == ResourceType.Group)
                {
                    ProcessGroupResourceMarkUp(rows, groupResourceChildRow, referencedLineResourceUsage, resourceResultsByName, resourceIdsByName);
                }
                else
                {
                    ApplyMarkUp(referencedLineResourceUsage, groupResourceChildRow, groupResourceChildRowResourceResult, resourceIdsByName);
                }
            }
        }

        #endregion

        #region mapping helpers

        /// <summary>
        /// Returns an empty string for null, empty or whitespace-only input, otherwise the text
        /// with every control character, such as tabs and line breaks, removed.
        /// </summary>
        private static string CleanString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }
            return new string((value.Where(c => !char.IsControl(c)).ToArray()));
        }

        /// <summary>
        /// Null becomes 0, and midpoints round away from zero, e.g. 1.23455 becomes 1.2346 and
        /// -1.23455 becomes -1.2346.
        /// </summary>
        private static decimal Round(decimal? value)
        {
            return Math.Round(value.GetValueOrDefault(), 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Reads the topmost allocation set, which is the most specific one pushed, and exports the
        /// trimmed name of its first code; an empty stack gives an empty code.
        /// </summary>
        private static string MapCostCode(Stack<CodeAllocation[]> allocations)
        {
            if (allocations.Any())
            {
                return allocations.Peek().First().Code.Name.Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Non-group types are exported as the upper-cased first character of the enum member name,
        /// with Other replaced first by the caller-chosen type.
        /// </summary>
        private static string MapResourceType(ResourceType resourceType, ResourceType convertOtherResourceTypeTo)
        {
            if (resourceType == ResourceType.Group)
            {
                return string.Empty;
            }
            else
            {
                if (resourceType == ResourceType.Other)
                {
                    resourceType = convertOtherResourceTypeTo;
                }
                return Char.ToUpper(resourceType.ToString()[0]).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Checks are ordered: contributing items get RO even when text-only, text-only items get
        /// CM, and other non-provisional items get LS only when their quantity is non-zero.
        /// </summary>
        private static string MapForecastingMethod(ICostScheduleItem costScheduleItem)
        {
            if (costScheduleItem.ItemType == CostScheduleItemType.Contributing)
            {
                return "RO";
            }
            if (costScheduleItem.Mode == CostScheduleItemMode.TextOnly)
            {
                return "CM";
            }
            if (costScheduleItem.Mode != CostScheduleItemMode.Provisional && costScheduleItem.Quantity.GetValueOrDefault() != 0) // division by zero errors.
            {
                return "LS";
            }
            return string.Empty;
        }

        /// <summary>
        /// TEXT takes precedence over PARENT, and an item is a parent only when its entry in the
        /// child map holds at least one item.
        /// </summary>
        private static string MapHeading(ICostScheduleItem costScheduleItem, IDictionary<Guid, ICostScheduleItem[]> itemsByParentId)
        {
            if (costScheduleItem.Mode == CostScheduleItemMode.TextOnly)
            {
                return "TEXT";
            }
            if (itemsByParentId.ContainsKey(costScheduleItem.Id) && itemsByParentId[costScheduleItem.Id].Any())
            {
                return "PARENT";
            }
            return string.Empty;
        }

        /// <summary>
        /// Provisional mode wins over item type, so a contributing provisional item exports PS.
        /// </summary>
        private static string MapItemType(ICostScheduleItem costScheduleItem)
        {
            if (costScheduleItem.Mode == CostScheduleItemMode.Provisional)
            {
                return "PS";
            }
            if (costScheduleItem.ItemType == CostScheduleItemType.Contributing)
            {
                return "RO";
            }
            return string.Empty;
        }

        #endregion mapping helpers
    }
}
