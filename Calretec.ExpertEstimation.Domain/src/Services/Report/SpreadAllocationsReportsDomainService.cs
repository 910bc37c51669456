/*
 * Builds a spread allocations report for the project in the request context, showing how overhead
 * items and hidden direct items are spread onto top-level direct items, in two views of the same
 * figures. GetSpreadAllocationsReport loads items, calculation results and spread results from the
 * repositories, pairs each item with its results, and hands the same lists to both report
 * builders. The direct-focus view lists each direct item with the sources allocated to it. The
 * allocated-item view lists each source with the direct items it is allocated to. Every allocated
 * value is read from the direct item's spread result, keyed by the source item's id, so both views
 * show matching amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public class SpreadAllocationsReportsDomainService : DomainService, ISpreadAllocationsReportsDomainService
    {
        /// <summary>
        /// Decides the IsInvalid flag shown on direct rows. Because the conditional operator binds
        /// after the whole &amp;&amp; chain, an item meeting every condition is invalid only when
        /// it has a locked sell rate, and an item failing any condition is always invalid. For
        /// example, a visible item with both results but a provisional sum gives true, while the
        /// same item with no provisional sum and no locked sell rate gives false. As a public field
        /// it can be replaced by callers, and both views call it at build time.
        /// </summary>
        public Func<DirectItemWithCalcResult, bool> InvalidDirectItemSelector = itemWithResult
            => !itemWithResult.Item.ExcludedFromProject
                && !itemWithResult.Item.IsHidden
                && !itemWithResult.Item.ProvisionalSum.HasValue
                && itemWithResult.Item.ReceivesOverheadSpread
                && itemWithResult.Item.NominationType == NominationType.None
                && itemWithResult.Item.ItemType != CostScheduleItemType.RateOnly
                && itemWithResult.CalculationResult != null
                && itemWithResult.SpreadResult != null
                ? itemWithResult.Item.LockedSellRate != null
                : true;

        /// <summary>
        /// Each dependency below is only read from, through GetForRead or a query call keyed by the
        /// project id.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;

        public SpreadAllocationsReportsDomainService(IProjectRepository projectRepository,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            ISpreadResultsRepository spreadResultsRepository)
        {
            _projectRepository = projectRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _spreadResultsRepository = spreadResultsRepository;
        }

        /// <summary>
        /// Each repository is queried once per call, and the resulting in-memory lists are shared
        /// by both views, so the cost does not grow with the number of allocations.
        /// </summary>
        public GetSpreadAllocationReportResponse GetSpreadAllocationsReport(RequestBase<GetSpreadAllocationReportRequest> request)
        {
            // Only the project id from the request context is used from the request.
            var projectId = request.CurrentContext.ProjectId;
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            string tenderNumber = GetProjectTenderNumber(projectId);
            // These are all direct items in the schedule, whether visible, hidden, nested or
            // top-level; the filters below split them into rows and sources.
            var directItems = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
            // Results are keyed by item id, and GetValueOrDefault below leaves null for items with
            // no result yet, which is what the readiness checks test.
            var directCostScheduleCalculationResultsById
                = _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
            var directCostScheduleItemSpreadResultsById
                = _spreadResultsRepository.GetForRead(projectId).ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById;
            // Report rows are visible items with no effective parent (Guid.Empty marks top level)
            // that are not excluded and have a quantity; items with no quantity appear in neither
            // view.
            var dcItems = directItems
                .Where(i => !i.IsHidden && i.EffectiveParentId == Guid.Empty && !i.ExcludedFromProject && i.Quantity.HasValue)
                .Select(i => new DirectItemWithCalcResult(i, directCostScheduleCalculationResultsById.GetValueOrDefault(i.Id), directCostScheduleItemSpreadResultsById.GetValueOrDefault(i.Id)))
                .ToList();

            // Hidden items act as allocation sources, and unlike rows their nesting is not
            // checked, so a hidden child item is still included.
            var hiddenItems = directItems
                .Where(i => i.IsHidden && !i.ExcludedFromProject && i.Quantity.HasValue)
                .Select(i => new DirectItemWithCalcResult(i, directCostScheduleCalculationResultsById.GetValueOrDefault(i.Id), directCostScheduleItemSpreadResultsById.GetValueOrDefault(i.Id)))
                .ToArray();

            var overheadItems = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
            var overheadCostScheduleCalcResultsById
                = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
            // Overhead sources need a quantity and must not be excluded; hidden flags are not
            // checked here.
            var overheadItemsWithResults = overheadItems
                .Where(i => i.Quantity.HasValue && !i.ExcludedFromProject)
                .Select(i => new OverheadItemWithCalcResult(i, overheadCostScheduleCalcResultsById.GetValueOrDefault(i.Id)))
                .ToArray();

            // A row needs both a calculation result and a spread result to count as ready, while
            // sources only need a calculation result.
            bool anyDcItemsReadyForCalc = dcItems.Any(i => i.CalculationResult == null || i.SpreadResult == null);
            bool anyHiddenItemsReadyForCalc = hiddenItems.Any(i => i.CalculationResult == null);
            bool anyOverheadItemsReadyForCalc = overheadItemsWithResults.Any(i => i.CalculationResult == null);

            // A missing result does not stop the build: both views are still produced with zeros
            // where results are absent, and only the failure message tells the caller to look at
            // the project messages.
            bool cannotCreateReport
                = anyDcItemsReadyForCalc
                || anyHiddenItemsReadyForCalc
                || anyOverheadItemsReadyForCalc;

            return new GetSpreadAllocationReportResponse()
            {
                ReportDto = new SpreadAllocationsReportDto(projectMessages, tenderNumber)
                {
                    DirectFocusSpreadAllocationsReport = GetDirectFocusSpreadAllocationsReport(dcItems, hiddenItems, overheadItemsWithResults, projectMessages, tenderNumber),
                    AllocatedItemFocusSpreadAllocationsReport = GetAllocatedItemFocusSpreadAllocationsReport(dcItems, hiddenItems, overheadItemsWithResults, projectMessages, tenderNumber),
                    ReportFailedMessage = cannotCreateReport ? "Please review project messages." : string.Empty
                }
            };
        }

        /// <summary>
        /// Produces one row per top-level direct item, sorted by line number; the lazy Select only
        /// runs when ToList is called.
        /// </summary>
        private DirectFocusSpreadAllocationsReportDto GetDirectFocusSpreadAllocationsReport(IEnumerable<DirectItemWithCalcResult> dcItems, IEnumerable<DirectItemWithCalcResult> hiddenItems, IEnumerable<OverheadItemWithCalcResult> overheadItems, IEnumerable<ProjectMessageDto> projectMessages, string tenderNumber)
        {
            var items = dcItems.Select(item => CreateDirectFocusSpreadAllocationItem(item, hiddenItems, overheadItems));
            var reportDto = new DirectFocusSpreadAllocationsReportDto(projectMessages, tenderNumber)
            {
                Items = items.OrderBy(i => i.LineNumber).ToList()
            };
            return reportDto;
        }

        /// <summary>
        /// Produces one row per source. Overhead rows are built first and hidden rows are appended
        /// with the hidden flag set. Sorting descending on the flag puts hidden rows first because
        /// true sorts after false, and each group is then in line-number order.
        /// </summary>
        private AllocatedItemFocusSpreadAllocationsReportDto GetAllocatedItemFocusSpreadAllocationsReport(IEnumerable<DirectItemWithCalcResult> directItemsWithResults, IEnumerable<DirectItemWithCalcResult> hiddenItemsWithResults, IEnumerable<OverheadItemWithCalcResult> overheadItemsWithResults, IEnumerable<ProjectMessageDto> projectMessages, string tenderNumber)
        {
            // The lookup of direct rows is rebuilt for every source, and ToDictionary throws
            // ArgumentException if two rows share an Id. Only top-level visible rows are in it, so
            // allocations pointing at any other direct item drop out of this view.
            var overheadAsAllocatedItems = overheadItemsWithResults
                .Select(itemWithCalcResult => CreateAllocatedItemFocusSpreadAllocationItem(
                    itemWithCalcResult.Item,
                    itemWithCalcResult.CalculationResult,
                    directItemsWithResults.ToDictionary(k => k.Item.Id)))
                .ToList();

            overheadAsAllocatedItems.AddRange(
                hiddenItemsWithResults
                .Select(itemWithCalcResult => CreateAllocatedItemFocusSpreadAllocationItem(
                    itemWithCalcResult.Item,
                    itemWithCalcResult.CalculationResult,
                    directItemsWithResults.ToDictionary(k => k.Item.Id),
                    true)).ToList());

            var reportDto = new AllocatedItemFocusSpreadAllocationsReportDto(projectMessages, tenderNumber)
            {
                Items = overheadAsAllocatedItems.OrderByDescending(i => i.IsHiddenDirectCostItem).ThenBy(i => i.LineNumber).ToList()
            };

            return reportDto;
        }

        /// <summary>
        /// Builds one source row. TotalAllocatedPercentage is copied from the item as stored, while
        /// TotalAllocatedValue is summed from the child rows after they are built, so the
        /// percentage is not derived from the children.
        /// </summary>
        public AllocatedItemFocusSpreadAllocationItemDto CreateAllocatedItemFocusSpreadAllocationItem(ICostScheduleItem item, ICostScheduleItemCalculationResult calcResult, IDictionary<Guid, DirectItemWithCalcResult> directItemsWithCalcResults, bool isHiddenDirectItem = false)
        {
            var assetToDirectDto = new AllocatedItemFocusSpreadAllocationItemDto
            {
                LineNumber = item.LineNumber,
                ItemNumber = item.ItemNumber,
                Description = item.Description,
                Quantity = item.Quantity,
                Unit = item.Unit,
                WeightingMode = item.ItemWeighting,
                EstimatedRate = calcResult?.EstimatedRate ?? 0.00M,
                EstimatedTotal = calcResult?.EstimatedTotal ?? 0.00M,
                TotalAllocatedPercentage = item.TotalPercentageAllocated,
                Allocations = GetAllocatedItemInformation(item, calcResult, item.DirectCostScheduleAllocations, directItemsWithCalcResults, isHiddenDirectItem).ToList(),
                IsBold = item.Bold,
                IsItalics = item.Italics,
                IsUnderlined = item.Underline,
                Highlight = item.Highlight,
                IsHiddenDirectCostItem = isHiddenDirectItem
            };

            // Sums the listed children, so children of 120 and 80 give 200; because Allocations is
            // already a list, the iterator does not run again.
            assetToDirectDto.TotalAllocatedValue = assetToDirectDto.Allocations.Sum(i => i.AllocatedValue);

            return assetToDirectDto;
        }

        /// <summary>
        /// Yields one child per direct item that the source is allocated to, in the allocation
        /// dictionary's enumeration order. Keys that match no row are skipped. Each amount comes
        /// from the direct item's spread result and not from the dictionary's values.
        /// </summary>
        private IEnumerable<AllocatedItemFocusSpreadAllocationsChildItemDto> GetAllocatedItemInformation(ICostScheduleItem allocatedItem, ICostScheduleItemCalculationResult allocatedItemCalcResult, IDictionary<Guid, decimal?> directScheduleAllocations, IDictionary<Guid, DirectItemWithCalcResult> dcItemsWithResultsById, bool isHiddenDirectItem)
        {
            foreach (var dcItemIdAllocation in directScheduleAllocations)
            {
                var dcItem = dcItemsWithResultsById.GetValueOrDefault(dcItemIdAllocation.Key);
                if (dcItem != null)
                {
                    // This validity belongs to the target direct item, not to the source being
                    // described.
                    bool isInvalid = InvalidDirectItemSelector(dcItem);

                    // The source kind picks which spread is read: hidden sources use
                    // HiddenItemSpread and overheads use OverheadSpread, each keyed by the source
                    // id. The entry's nullable values are summed with null counted as zero, so 50,
                    // null and 25 give 75. A direct item with no spread result, or with no entry
                    // for this source, gives 0.
                    decimal allocatedValue
                        = dcItem.SpreadResult == null
                        ? 0.00M
                        : isHiddenDirectItem
                        ? (dcItem.SpreadResult.HiddenItemSpread.SpecificAllocationValueBySourceId.ContainsKey(allocatedItem.Id) ? dcItem.SpreadResult.HiddenItemSpread.SpecificAllocationValueBySourceId[allocatedItem.Id].Sum(v => v.Value.GetValueOrDefault()): 0.00M)
                        : (dcItem.SpreadResult.OverheadSpread.SpecificAllocationValueBySourceId.ContainsKey(allocatedItem.Id) ? dcItem.SpreadResult.OverheadSpread.SpecificAllocationValueBySourceId[allocatedItem.Id].Sum(v => v.Value.GetValueOrDefault()): 0.00M);

                    // Gives the share of the source's total that landed on this direct item, as a
                    // fraction rather than a percent, so 75 of a 300 total gives 0.25. It is 0
                    // when the source has no calculation result, has no total, or has a total that
                    // IsZero accepts.
                    decimal allocatedPercentage
                        = allocatedItemCalcResult?.EstimatedTotal != null
                        ? allocatedItemCalcResult.EstimatedTotal.Value.IsZero()
                        ? 0.00M
                        : allocatedValue / allocatedItemCalcResult.EstimatedTotal.Value
                        : 0.00M;

                    var dcToOverheadDto = new AllocatedItemFocusSpreadAllocationsChildItemDto
                    {
                        LineNumber = dcItem.Item.LineNumber,
                        ItemNumber = dcItem.Item.ItemNumber,
                        Description = dcItem.Item.Description,
                        Unit = dcItem.Item.Unit,
                        Quantity = dcItem.Item.Quantity ?? 0,
                        EstimatedRate = dcItem.CalculationResult?.EstimatedRate ?? 0.00M,
                        EstimatedTotal = dcItem.CalculationResult?.EstimatedTotal ?? 0.00M,
                        AllocatedValue = allocatedValue,
                        AllocatedPercentage = allocatedPercentage,
                        IsItalics = dcItem.Item.Italics,
                        IsBold = dcItem.Item.Bold,
                        IsUnderlined = dcItem.Item.Underline,
                        Highlight = dcItem.Item.Highlight,
                        IsInvalid = isInvalid
                    };

                    // Children are produced lazily, one per matched allocation, as the caller
                    // enumerates them.
                    yield return dcToOverheadDto;
                }
            }
        }

        /// <summary>
        /// Builds one row for a direct item. Rate and total fall back to 0 when there is no
        /// calculation result, and TotalAllocatedValue sums the child values once they are listed.
        /// </summary>
        public DirectFocusSpreadAllocationsItemDto CreateDirectFocusSpreadAllocationItem(DirectItemWithCalcResult itemWithResult, IEnumerable<DirectItemWithCalcResult> hiddenItemsWithCalcResults, IEnumerable<OverheadItemWithCalcResult> overheadItemsWithResults)
        {
            var calcResult = itemWithResult.CalculationResult;

            bool isInvalid = InvalidDirectItemSelector(itemWithResult);

            var directToOverheadDto = new DirectFocusSpreadAllocationsItemDto
            {
                LineNumber = itemWithResult.Item.LineNumber,
                ItemNumber = itemWithResult.Item.ItemNumber,
                Description = itemWithResult.Item.Description,
                Quantity = itemWithResult.Item.Quantity,
                Unit = itemWithResult.Item.Unit,
                EstimatedRate = calcResult?.EstimatedRate ?? 0.00M,
                EstimatedTotal = calcResult?.EstimatedTotal ?? 0.00M,
                Allocations = ResolveItemAllocations(itemWithResult, hiddenItemsWithCalcResults, overheadItemsWithResults).ToList(),
                IsItalics = itemWithResult.Item.Italics,
                IsBold = itemWithResult.Item.Bold,
                IsUnderlined = itemWithResult.Item.Underline,
                Highlight = itemWithResult.Item.Highlight,
                IsInvalid = isInvalid
            };

            directToOverheadDto.TotalAllocatedValue = directToOverheadDto.Allocations.Sum(i => i.AllocationValue);

            return directToOverheadDto;
        }

        /// <summary>
        /// Children come in two groups: hidden direct items that allocate to this item come first,
        /// then overheads. Each group keeps the order of its input sequence, and no further sorting
        /// is applied.
        /// </summary>
        private IEnumerable<DirectFocusSpreadAllocationsChildItemDto> ResolveItemAllocations(DirectItemWithCalcResult directItem, IEnumerable<DirectItemWithCalcResult> hiddenItemsWithCalcResults, IEnumerable<OverheadItemWithCalcResult> overheadItemsWithResults)
        {
            // A null item yields an empty sequence instead of a row with children.
            if (directItem == null)
                yield break;

            // A source matches when its allocation dictionary has this item's id as a key,
            // whatever value is stored for it.
            var overheadsAllocatedToItem = overheadItemsWithResults
                .Where(o => o.Item.DirectCostScheduleAllocations.ContainsKey(directItem.Item.Id));

            var dcItemsAllocatedToItem = hiddenItemsWithCalcResults
                .Where(i => i.Item.DirectCostScheduleAllocations.ContainsKey(directItem.Item.Id));

            foreach (var dCcalcResult in dcItemsAllocatedToItem)
            {
                // Reads this row's HiddenItemSpread entry for the source id and sums its nullable
                // values with null counted as zero; no spread result or no entry gives 0. This is
                // the same figure the allocated-item view shows for this pair.
                var allocatedValue = directItem.SpreadResult != null ? ((directItem.SpreadResult.HiddenItemSpread.SpecificAllocationValueBySourceId.ContainsKey(dCcalcResult.Item.Id) ? (directItem.SpreadResult.HiddenItemSpread.SpecificAllocationValueBySourceId[dCcalcResult.Item.Id].Values.Sum(i => i.GetValueOrDefault()) ) : 0.00M)) : 0.00M;

                // This is null when the source has no calculation result, and a missing total
                // inside a present result becomes 0.
                var allocatedTotal = dCcalcResult.CalculationResult?.EstimatedTotal.GetValueOrDefault();
                // Starts at 0 so that a source with no usable total shows a zero share.
                decimal? allocatedPercentage = 0.00M;
                // Divides only when the source total passes the guard, so 40 allocated from a
                // source totalling 200 gives 0.2.
                if (!allocatedTotal.IsNullOrZero())
                {
                    var value = allocatedValue;
                    var div = allocatedTotal;

                    allocatedPercentage = div == null ? default(decimal?) : value / div.GetValueOrDefault();
                }

                // Passing true marks the child as a hidden direct item, which separates it from
                // the overhead children that follow.
                yield return CreateAllocationItemForDirectFocusReport(
                    dCcalcResult.Item, 
                    dCcalcResult.CalculationResult, 
                    allocatedValue, allocatedPercentage.Value, true);
            }

            foreach (var allocationDto in overheadsAllocatedToItem)
            {
                // Mirrors the hidden-source branch but reads OverheadSpread, summing the entry for
                // this overhead's id, or giving 0 when there is no spread result or no entry.
                var allocatedValue = directItem.SpreadResult != null ? ((directItem.SpreadResult.OverheadSpread.SpecificAllocationValueBySourceId.ContainsKey(allocationDto.Item.Id)?( directItem.SpreadResult.OverheadSpread.SpecificAllocationValueBySourceId[allocationDto.Item.Id].Values.Sum(i => i.GetValueOrDefault())): 0.00M)): 0.00M;

                // This follows the same null and zero rules as the hidden-source total above.
                var allocatedTotal = allocationDto.CalculationResult?.EstimatedTotal.GetValueOrDefault();
                decimal? allocatedPercentage = 0.00M;
                if (!allocatedTotal.IsNullOrZero())
                {
                    var value = allocatedValue;
                    var div = allocatedTotal;

                    allocatedPercentage = div == null ? default(decimal?) : value / div.GetValueOrDefault();
                }
                // Overhead children keep the default hidden flag of false.
                yield return CreateAllocationItemForDirectFocusReport(
                    allocationDto.Item,
                    allocationDto.CalculationResult,
                    allocatedValue, allocatedPercentage.Value);
            }
        }

        /// <summary>
        /// Unlike the allocated-item view, rate and total stay null here when there is no
        /// calculation result, while a missing value inside a present result becomes 0. A missing
        /// quantity shows as 0.
        /// </summary>
        private DirectFocusSpreadAllocationsChildItemDto CreateAllocationItemForDirectFocusReport(ICostScheduleItem item, ICostScheduleItemCalculationResult calculationResult, decimal allocatedValue, decimal allocatedPercentage, bool isHiddenDirectItem = false)
        {
            return new DirectFocusSpreadAllocationsChildItemDto
            {
                LineNumber = item.LineNumber,
                ItemNumber = item.ItemNumber,
                Description = item.Description,
                Unit = item.Unit,
                Quantity = item.Quantity ?? 0,
                EstimatedRate = calculationResult?.EstimatedRate.GetValueOrDefault(),
                EstimatedTotal = calculationResult?.EstimatedTotal.GetValueOrDefault(),
                AllocationValue = allocatedValue,
                AllocatedPercentage = allocatedPercentage,
                IsHiddenDirectItem = isHiddenDirectItem,
                IsItalics = item.Italics,
                IsBold = item.Bold,
                IsUnderlined = item.Underline,
                Highlight = item.Highlight
            };
        }

        /// <summary>
        /// The tender number is passed to the outer report and to both views built from it.
        /// </summary>
        private string GetProjectTenderNumber(Guid projectId)
        {
            var project = _projectRepository.GetForRead(projectId);
            return project.TenderNumber;
        }
    }
}
