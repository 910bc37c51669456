/*
 * Builds the flat, depth-first list of code rows for a code set item summary report, each with its
 * resource type totals, direct and overhead schedule lines, estimate lines and resource
 * breakdowns. MapCodes loads the project's code set, cost schedules, resources and their
 * calculation results, bundles them into a context object, and merges direct and overhead cost
 * estimates into shared lookups. CreateCodeDtos then walks the code tree from the top-level codes,
 * and for each code CreateScheduleItemDtos expands the allocated schedule items into estimate
 * lines through CreateEstimateLinesDto. Group resources recurse through CreateGroupResourceDto,
 * which scales quantities by the group's base quantity and expands the group's own estimate lines.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
    /// <summary>
    /// Stateless apart from its injected dependencies: each MapCodes call reads fresh project data
    /// and passes everything it needs down through a per-call context and lookup dictionaries.
    /// </summary>
    public class CodesForCodeSetItemSummaryReportDtoDomainService : DomainService, ICodesForCodeSetItemSummaryReportDtoDomainService
    {
        /// <summary>
        /// Repositories are read once per MapCodes call for the given project; only their item
        /// collections or ItemsById maps are kept in local variables.
        /// </summary>
        private readonly Domain.Repositories.ICodeSetRepository _codeSetRepository;
        private readonly Domain.Repositories.IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly Domain.Repositories.IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly Domain.Repositories.IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly Domain.Repositories.IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly Domain.Repositories.IResourceScheduleRepository _resourceScheduleRepository;
        private readonly Domain.Repositories.IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        /// <summary>
        /// Query services supply cost estimates and their calculation results keyed by id, which
        /// MapCodes merges so that direct and overhead schedule items can resolve estimates through
        /// a single lookup.
        /// </summary>
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;

        /// <summary>
        /// Stores each dependency as given; nothing is read until MapCodes runs.
        /// </summary>
        public CodesForCodeSetItemSummaryReportDtoDomainService(
            Domain.Repositories.ICodeSetRepository codeSetRepository,
            Domain.Repositories.IDirectCostScheduleRepository directCostScheduleRepository,
            Domain.Repositories.IOverheadCostScheduleRepository overheadCostScheduleRepository,
            Domain.Repositories.IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            Domain.Repositories.IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            Domain.Repositories.IResourceScheduleRepository resourceScheduleRepository,
            Domain.Repositories.IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService)
        {
            _codeSetRepository = codeSetRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
        }

        /// <summary>
        /// Returns the rows in depth-first order, each parent code followed by all of its
        /// descendants; codeSetCodeAllocationValue supplies the allocated quantities and
        /// resourceResults supplies the resource units used by CreateResourceDto.
        /// </summary>
        public IEnumerable<CodeForCodeSetItemSummaryReportDto> MapCodes(Guid projectId, ICodeSetCodeAllocationValue codeSetCodeAllocationValue, IDictionary<Guid, IResourceCalculationResult> resourceResults, IDictionary<string, Guid> resourceIdsByName, Guid codeSetId, FormattingDto formattingSettings)
        {
            // The code set is matched by id inside the project's code set collection;
            // SingleOrDefault yields null when none match, which is turned into an exception below
            // once the other aggregates have been loaded.
            var codeSet = _codeSetRepository.GetForRead(projectId).Items.SingleOrDefault(cs => cs.Id == codeSetId);

            var directCostScheduleItems = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
            var overheadCostScheduleItems = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById;
            var directCostScheduleItemCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
            var overheadCostScheduleItemCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
            var resources = _resourceScheduleRepository.GetForRead(projectId).ItemsById;
            var resourceCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;

            if (codeSet == null)
            {
                throw new ExpertEstimationException("Code Set (Id:{0}) was not found.".FormatWith(codeSetId));
            }

            // The context holds the lookups shared by every helper below: codes grouped by parent
            // id, schedule items and results by id, resources and their results, plus the
            // formatting settings used for highlights.
            var context = new CodesForCodeSetItemSummaryReportDtoContext(
                                                                        codeSetCodeAllocationValue,
                                                                        resourceResults,
                                                                        resourceIdsByName,
                                                                        formattingSettings,
                                                                        codeSet.Items.ToArray(),
                                                                        directCostScheduleItems,
                                                                        overheadCostScheduleItems,
                                                                        directCostScheduleItemCalculationResults,
                                                                        overheadCostScheduleItemCalculationResults,
                                                                        resources,
                                                                        resourceCalculationResults);

            // Codes keyed by Guid.Empty are the roots of the code tree; this lookup uses the
            // indexer, whereas child lookups in CreateCodeDtos use TryGetValue and fall back to an
            // empty array.
            var topLevelCodes = context.CodesByParentId[Guid.Empty];

            // Direct and overhead estimates are added to one dictionary because a schedule item
            // only carries a CostEstimateId, not which kind of schedule it came from.
            var estimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
            estimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
            estimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));

            // Calculation results are merged the same way so that a schedule item result's
            // CostEstimateCalculationResultId can be resolved regardless of schedule kind.
            var estimateCalculationResultsById = new Dictionary<Guid, ICostEstimateCalculationResult>();
            estimateCalculationResultsById.AddRange(_directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId));
            estimateCalculationResultsById.AddRange(_overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId));

            // A null parent path marks the first level, so root codes get their bare name as Path.
            return CreateCodeDtos(topLevelCodes, context, null, estimatesById, estimateCalculationResultsById).ToList();
        }

        /// <summary>
        /// Recursive pre-order walk: each code's row is added before the rows of its sub-codes, so
        /// for roots A (children A1, A2) and B the output order is A, A1, A2, B.
        /// </summary>
        private IEnumerable<CodeForCodeSetItemSummaryReportDto> CreateCodeDtos(ICode[] topLevelCodes, CodesForCodeSetItemSummaryReportDtoContext context, string parentDirectoryPath, Dictionary<Guid, IUpdatableCostEstimate> estimatesById, IDictionary<Guid, ICostEstimateCalculationResult> estimateCalculationResultsById)
        {
            var codeDtos = new List<CodeForCodeSetItemSummaryReportDto>();

            foreach (var topLevelCode in topLevelCodes)
            {
                // The allocation entry for a code is found by comparing the entry value's Id with
                // the code's Id; its resource, direct schedule and overhead schedule usage drive
                // every figure in the row.
                ICodeCodeAllocationValue codeCodeAllocationValue = context.CodeSetCodeAllocationValue.CodeUsage.FirstOrDefault(cu => cu.Value.Id == topLevelCode.Id).Value;
                var resourceTypeTotals = context.CalculateResourceTypeTotals(codeCodeAllocationValue.ResourceUsage);

                // Codes with no children get an empty array, which makes IsLevel false and skips
                // the recursive call below.
                if (!context.CodesByParentId.TryGetValue(topLevelCode.Id, out ICode[] subCodes))
                {
                    subCodes = Array.Empty<ICode>();
                }

                // Path joins ancestor names with a backslash, e.g. parent path "A" and name "B"
                // give "A\B". Rate divides the summed resource type totals by the code quantity,
                // e.g. totals 300 and 200 over quantity 10 give 50, and is null when the quantity
                // is zero.
                var code = new CodeForCodeSetItemSummaryReportDto
                {
                    Name = topLevelCode.Name,
                    Path = parentDirectoryPath.IsNullOrWhiteSpace() ? topLevelCode.Name : parentDirectoryPath + "\\" + topLevelCode.Name,
                    Description = topLevelCode.Description,
                    Quantity = topLevelCode.Quantity,
                    Total = resourceTypeTotals.Sum(rt => rt.Value),
                    Rate = topLevelCode.Quantity != 0 ? resourceTypeTotals.Sum(rt => rt.Value) / topLevelCode.Quantity : null,
                    ResourceTypeTotals = resourceTypeTotals?.ToDictionary(p => p.Key, p => p.Value),
                    ScheduleItems = CreateScheduleItemDtos(codeCodeAllocationValue.DirectCostScheduleUsage, context, false, estimatesById, estimateCalculationResultsById),
                    OverheadItems = CreateScheduleItemDtos(codeCodeAllocationValue.OverheadCostScheduleUsage, context, true, estimatesById, estimateCalculationResultsById),
                    IsLevel = subCodes.Any(),
                    Unit = topLevelCode.Unit
                };
                codeDtos.Add(code);

                // The recursive call receives this code's Path so deeper levels extend it, and its
                // rows are appended directly after this code's row.
                if (subCodes.Any())
                {
                    codeDtos.AddRange(CreateCodeDtos(subCodes, context, code.Path, estimatesById, estimateCalculationResultsById));
                }
            }

            return codeDtos.ToArray();
        }

        /// <summary>
        /// Produces one row per allocated schedule item that has at least one resource quantity;
        /// isOverhead selects whether the context looks items and results up in the overhead or the
        /// direct schedule.
        /// </summary>
        private List<ScheduleItemForCodeSetItemSummaryReportDto> CreateScheduleItemDtos(ICostScheduleCodeAllocationValue codeUsage, CodesForCodeSetItemSummaryReportDtoContext context, bool isOverhead, Dictionary<Guid, IUpdatableCostEstimate> estimatesById, IDictionary<Guid, ICostEstimateCalculationResult> estimateCalculationResultsById)
        {
            var scheduleItems = new List<ScheduleItemForCodeSetItemSummaryReportDto>();
            // The set of ids that act as parents in the selected schedule, used by GetHighlight to
            // mark top-level parent lines.
            var parentItems = context.GetEffectiveParentIds(isOverhead);

            scheduleItems.AddRange(codeUsage.Items
                .Where(itemUsage => itemUsage.Value.ResourceUsage.ResourceQuantities.Any())
                .Select(itemUsage =>
                {
                    var costScheduleItem = context.TryGetCostScheduleItem(itemUsage.Value.Id, isOverhead);
                    var costScheduleItemResult = context.TryGetCostScheduleItemCalculationResult(itemUsage.Value.Id, isOverhead);
                    var resourceTypeTotals = context.CalculateResourceTypeTotals(itemUsage.Value.ResourceUsage);
                    // Missing calculation results count as neither summation nor formula lines,
                    // which only affects the highlight chosen.
                    var isSummationLine = costScheduleItemResult != null && costScheduleItemResult.IsSummation;
                    var isFormula = costScheduleItemResult != null && costScheduleItemResult.IsFormula;

                    // Rate is total over quantity, e.g. 120 over 4 gives 30; a zero quantity
                    // yields the default value of Rate's type instead of dividing.
                    var scheduleItem = new ScheduleItemForCodeSetItemSummaryReportDto
                    {
                        IsOverhead = isOverhead,
                        LineNumber = costScheduleItem.LineNumber,
                        ItemNumber = costScheduleItem.ItemNumber,
                        Description = costScheduleItem.Description,
                        IsExcluded = costScheduleItem.ExcludedFromProject,
                        Quantity = costScheduleItem.Quantity,
                        Unit = costScheduleItem.Unit,
                        ResourceTypeTotals = resourceTypeTotals?.ToDictionary(p => p.Key, p => p.Value),
                        Total = resourceTypeTotals.Sum(rt => rt.Value),
                        Rate = costScheduleItem.Quantity == 0 ? default : resourceTypeTotals.Sum(rt => rt.Value) / costScheduleItem.Quantity,
                        Highlight = GetHighlight(costScheduleItem, context.FormattingSettings, isSummationLine, isFormula, parentItems)
                    };

                    var estimateLines = new List<EstimateLineForCodeSetItemSummaryReportDto>();

                    // When the schedule item itself references a resource, its resource breakdown
                    // is attached and also shown as a synthetic estimate line numbered 0, which
                    // places it ahead of higher-numbered estimate lines after sorting.
                    if (costScheduleItem.ResourceId.IsNotNullOrEmpty())
                    {
                        // A group resource usage routes to CreateGroupResourceDto so the group's
                        // own estimate lines are expanded; a null schedule quantity is treated as
                        // 0 in both branches.
                        var resource = itemUsage.Value.GroupResourceUsage == null
                                                                            ? CreateResourceDto(context, costScheduleItem.ResourceId.Value, costScheduleItem.Quantity ?? 0)
                                                                            : CreateGroupResourceDto(context, itemUsage.Value.GroupResourceUsage, costScheduleItem.Quantity ?? 0);

                        scheduleItem.Resource = resource;

                        // The synthetic line's Rate is 0 rather than a division when the quantity
                        // is zero, and its totals come from the resource breakdown rather than
                        // from the item's allocation totals.
                        estimateLines.Add(new EstimateLineForCodeSetItemSummaryReportDto
                        {
                            LineNumber = 0,
                            Description = costScheduleItem.Description,
                            Quantity = costScheduleItem.Quantity,
                            Resource = resource,
                            ResourceTypeTotals = resource.ResourceTypeTotals,
                            Total = resource.ResourceTypeTotals.Sum(rt => rt.Value),
                            Rate = costScheduleItem.Quantity == 0 ? 0 : resource.ResourceTypeTotals.Sum(rt => rt.Value) / costScheduleItem.Quantity
                        });
                    }

                    // CostEstimateTotalRepresents is only set when the allocation includes
                    // estimate usage for this item; otherwise the property keeps its default.
                    if (itemUsage.Value.CostEstimateUsage != null)
                        scheduleItem.CostEstimateTotalRepresents = itemUsage.Value.CostEstimateUsage.EstimateRepresents;

                    // Items whose CostEstimateId is not in the merged estimate lookup get no
                    // estimate lines other than the synthetic resource line, and EstimateMode
                    // stays unset.
                    if (estimatesById.TryGetValue(costScheduleItem.CostEstimateId, out var costEstimate))
                    {
                        // The estimate's lines are indexed by id so allocation line usages, which
                        // carry only an id, can be joined to line details.
                        var costEstimateLinesById = costEstimate.Lines.ToDictionaryWithCapacity(i => i.Id, i => i);

                        // This results lookup stays empty if the item has no calculation result or
                        // its estimate result id is not found; CreateEstimateLinesDto then throws
                        // for any line usage that has resource quantities.
                        var costEstimateLinesResultsById = new Dictionary<Guid, ICostEstimateLineCalculationResult>();
                        if (costScheduleItemResult != null && estimateCalculationResultsById.TryGetValue(costScheduleItemResult.CostEstimateCalculationResultId, out var costEstimateResult))
                        {
                            costEstimateLinesResultsById.AddRange(costEstimateResult.LineResults.ToDictionaryWithCapacity(i => i.Id, i => i));
                        }

                        estimateLines.AddRange(CreateEstimateLinesDto(context, itemUsage.Value.CostEstimateUsage, costEstimateLinesById, costEstimateLinesResultsById));

                        scheduleItem.EstimateMode = costEstimate.Mode;
                    }

                    // Lines are ordered by LineNumber after the synthetic resource line and the
                    // estimate lines are combined; OrderBy is stable, so equal numbers keep their
                    // insertion order.
                    scheduleItem.EstimateLines = estimateLines.OrderBy(l => l.LineNumber).ToList();
                    return scheduleItem;
                }));

            return scheduleItems;
        }

        /// <summary>
        /// Priority order: explicit item highlight, then summation, then a top-level item that is a
        /// parent, then formula, then any child item, else no highlight. For example a formula line
        /// with a non-empty EffectiveParentId gets the formula colour because that check comes
        /// first.
        /// </summary>
        private Color? GetHighlight(ICostScheduleItem costScheduleItem, FormattingDto formatting, bool isSummationLine, bool isFormulaLine, HashSet<Guid> parentIds)
        {
            if (costScheduleItem.Highlight != null)
                return costScheduleItem.Highlight.Value;

            if (isSummationLine)
                return formatting.SumHighlight;

            if (costScheduleItem.EffectiveParentId == Guid.Empty && parentIds.Contains(costScheduleItem.Id))
                return formatting.ParentHighlight;

            if (isFormulaLine)
                return formatting.CostScheduleFormulaHighlight;

            if (costScheduleItem.EffectiveParentId != Guid.Empty)
                return formatting.ChildHighlight;

            return null;
        }

        /// <summary>
        /// quantityFactor scales each line's calculated quantity; it stays 1 for schedule item
        /// estimates and is the group's effective quantity when called from CreateGroupResourceDto.
        /// Returns an empty array when there is no usage or no lines.
        /// </summary>
        private IEnumerable<EstimateLineForCodeSetItemSummaryReportDto> CreateEstimateLinesDto(
                                                                                CodesForCodeSetItemSummaryReportDtoContext context,
                                                                                ICostEstimateCodeAllocationValue costEstimateUsage,
                                                                                Dictionary<Guid, ICostEstimateLine> costEstimateLinesById,
                                                                                Dictionary<Guid, ICostEstimateLineCalculationResult> costEstimateResultsById,
                                                                                decimal quantityFactor = 1)
        {
            if (costEstimateUsage == null || costEstimateUsage.Lines.IsNullOrEmpty())
            {
                return Array.Empty<EstimateLineForCodeSetItemSummaryReportDto>();
            }

            // Line usages without resource quantities are dropped, matching the filtering applied
            // to schedule items; ToArray evaluates the projection eagerly, so lookup failures
            // surface here rather than later.
            return costEstimateUsage.Lines
                .Where(lineUsage => lineUsage.Value.ResourceUsage.ResourceQuantities.Any())
                .Select(lineUsage =>
                {
                    // Every remaining line usage must exist both in the estimate's lines and in
                    // its calculation results; either miss raises an exception with the line id.
                    if (!costEstimateLinesById.TryGetValue(lineUsage.Value.Id, out var costEstimateLine))
                    {
                        throw new ExpertEstimationException("Cost Estimate Line not found (Id: {0})".FormatWith(lineUsage.Value.Id));
                    }

                    if (!costEstimateResultsById.TryGetValue(lineUsage.Value.Id, out var costEstimateLineResult))
                    {
                        throw new ExpertEstimationException("Cost Estimate Line not found (Id: {0})".FormatWith(lineUsage.Value.Id));
                    }

                    // A line counts as a formula line only when its formula is valid and it is
                    // neither a define nor a summation line, so define and summation lines never
                    // take the formula colour.
                    var isFormula = costEstimateLineResult != null && costEstimateLineResult.IsValidFormula && !costEstimateLineResult.IsDefineLine && !costEstimateLineResult.IsSummationLine;
                    var isSummation = costEstimateLineResult != null && costEstimateLineResult.IsSummationLine;
                    var isDefine = costEstimateLineResult != null && costEstimateLineResult.IsDefineLine;

                    // Example: a calculated quantity of 3 with a factor of 5 gives 15; this scaled
                    // quantity also feeds any resource breakdown below, while Rate and Production
                    // come unscaled from the line result.
                    var quantity = costEstimateLineResult.CalculatedQuantity * quantityFactor;
                    var resourceTypeTotals = context.CalculateResourceTypeTotals(lineUsage.Value.ResourceUsage);

                    var estimateLine = new EstimateLineForCodeSetItemSummaryReportDto
                    {
                        LineNumber = costEstimateLine.LineNumber,
                        Description = costEstimateLine.Description,
                        Quantity = quantity,
                        Production = costEstimateLineResult.CalculatedProduction,
                        Number = costEstimateLineResult.CalculatedNumber,
                        ResourceTypeTotals = resourceTypeTotals?.ToDictionary(p => p.Key, p => p.Value),
                        Total = resourceTypeTotals.Sum(rt => rt.Value),
                        Rate = costEstimateLineResult.ResourceRate,
                        IsExcluded = costEstimateLine.IsExcluded,
                        IsBold = costEstimateLine.IsBold,
                        IsItalics = costEstimateLine.IsItalics,
                        IsUnderlined = costEstimateLine.IsUnderlined,
                        Highlight = GetHighlight(costEstimateLine, isFormula, isSummation, isDefine, context.FormattingSettings)
                    };

                    // Lines that reference a resource get a breakdown; a group resource usage
                    // recurses into CreateGroupResourceDto, so nested groups expand with
                    // quantities already scaled by each enclosing level.
                    if (costEstimateLine.ResourceId.IsNotNullOrEmpty())
                    {
                        estimateLine.Resource = lineUsage.Value.GroupResourceUsage != null
                            ? CreateGroupResourceDto(context, lineUsage.Value.GroupResourceUsage, quantity ?? 0)
                            : CreateResourceDto(context, costEstimateLine.ResourceId.Value, quantity ?? 0);
                    }

                    return estimateLine;
                })
                .ToArray();
        }

        /// <summary>
        /// Priority order for estimate lines: explicit line highlight, then formula, then
        /// summation, then define, else none.
        /// </summary>
        private Color? GetHighlight(ICostEstimateLine line, bool isFormulaLine, bool isSummationLine, bool isDefineLine, FormattingDto formatting)
        {
            if (line.Highlight != null)
                return line.Highlight.Value;

            if (isFormulaLine)
                return formatting.CostEstimateFormulaHighlight;

            if (isSummationLine)
                return formatting.CostEstimateSummationHighlight;

            if (isDefineLine)
                return formatting.CostEstimateDefineHighlight;
            return null;
        }

        /// <summary>
        /// Builds the group's own resource row, then expands the group's estimate lines scaled to
        /// the quantity used by the parent line or item.
        /// </summary>
        private ResourceForCodeSetItemSummaryReportDto CreateGroupResourceDto(CodesForCodeSetItemSummaryReportDtoContext context, IGroupResourceCodeAllocationValue groupResourceUsage, decimal parentQuantity = 1)
        {
            // The group's estimate is defined for BaseQuantity units, so a parent quantity of 20
            // with a base of 4 gives an effective quantity of 5; a zero base quantity makes this
            // decimal division throw DivideByZeroException.
            var effectiveQuantity = parentQuantity / groupResourceUsage.BaseQuantity;
            var resource = CreateResourceDto(context, groupResourceUsage.Id, effectiveQuantity);

            // The resource and its calculation result must both exist and both be the group
            // variants, since the group's cost estimate and line results are read from them below;
            // each mismatch raises an exception naming the id or type found.
            if (!context.ResourcesById.TryGetValue(groupResourceUsage.Id, out var parentResource))
            {
                throw new ExpertEstimationException("Resource not found (Id:{0})".FormatWith(groupResourceUsage.Id));
            }

            if (!(parentResource is GroupResource groupResource))
            {
                throw new ExpertEstimationException("Expecting a Group Resource, found a {0} Resource".FormatWith(parentResource.ResourceType.ToString()));
            }

            if (!context.ResourcesResultsById.TryGetValue(groupResourceUsage.Id, out var parentResourceResult))
            {
                throw new ExpertEstimationException("Resource Result not found (Id:{0})".FormatWith(groupResourceUsage.Id));
            }

            if (!(parentResourceResult is GroupResourceCalculationResult groupResourceResult))
            {
                throw new ExpertEstimationException("Expecting a Group Resource Result, found a {0} Resource Result".FormatWith(parentResourceResult.ResourceType.ToString()));
            }

            // Both lookups are keyed by line id and are passed to CreateEstimateLinesDto, which
            // requires every allocated line with resource quantities to appear in each.
            var costEstimateLinesById = groupResource.CostEstimate.Lines.ToDictionaryWithCapacity(i => i.Id, i => i);

            var costEstimateLinesResultsById = groupResourceResult.CostEstimateCalculationResult.LineResults.ToDictionaryWithCapacity(i => i.Id, i => i);

            // EstimateLines is left null rather than empty when the allocation has no estimate
            // usage for the group.
            resource.EstimateMode = groupResourceUsage.Mode;
            resource.EstimateLines = groupResourceUsage.CostEstimateUsage != null
                                     ? CreateEstimateLinesDto(context, groupResourceUsage.CostEstimateUsage, costEstimateLinesById, costEstimateLinesResultsById, effectiveQuantity).ToList()
                                     : null;

            return resource;
        }

        /// <summary>
        /// Wraps the single resource and quantity in a one-entry ResourceUsage so the context's
        /// totals calculation gives the per-type split for that resource alone.
        /// </summary>
        private ResourceForCodeSetItemSummaryReportDto CreateResourceDto(CodesForCodeSetItemSummaryReportDtoContext context, Guid resourceId, decimal quantity)
        {
            // The totals are computed before the resource is confirmed to exist; the existence
            // check below then throws for an unknown id.
            var resourceTypeTotals = context.CalculateResourceTypeTotals(new ResourceUsage(new Dictionary<Guid, decimal> { { resourceId, quantity } }, null));

            if (!context.ResourcesById.TryGetValue(resourceId, out var resource))
            {
                throw new ExpertEstimationException("Resource not found (Id:{0})".FormatWith(resourceId));
            }

            // The unit comes from the resourceResults dictionary passed to MapCodes, read with the
            // indexer, so the resource id needs an entry there as well as in the resource
            // schedule.
            return new ResourceForCodeSetItemSummaryReportDto
            {
                ResourceName = resource.Name,
                ResourceTypeTotals = resourceTypeTotals?.ToDictionary(p => p.Key, p => p.Value),
                Unit = context.ResourceResults[resourceId].Unit
            };
        }
    }
}
