/*
 * Builds cost summary report rows from cost schedule items and their calculation results.
 * MapCostSummaryItems first loads per-project lookups once: resource names, user column names,
 * results keyed by item id, and the set of ids that have children. It then maps each item through
 * MapCostSummaryItem. MapCostSummaryItem fills the shared fields in MapCommon and sets
 * ContributesToTotal by choosing the direct or overhead rule at runtime. GetHighlight chooses a
 * row highlight by a fixed order of precedence, and MapCommon uses its result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class CostSummaryItemReportDtoDomainService : DomainService, ICostSummaryItemReportDtoDomainService
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceUsageReportDtoDomainService _resourceUsageReportDtoDomainService;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IPathExtractor<ICostScheduleItem> _pathExtractor;
        /// <summary>
        /// Supplies EstimatedTotal through HeadingTotals, so heading rows can report a different
        /// total than the raw calculation result.
        /// </summary>
        private readonly IFilterOut _filterOut;

        public CostSummaryItemReportDtoDomainService(IResourceScheduleRepository resourceScheduleRepository,
            IResourceUsageReportDtoDomainService resourceUsageReportDtoDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IPathExtractor<ICostScheduleItem> pathExtractor,
            IFilterOut filterOut)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceUsageReportDtoDomainService = resourceUsageReportDtoDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _pathExtractor = pathExtractor;
            _filterOut = filterOut;
        }

        /// <summary>
        /// Returns one row per item in input order. An item with no matching calculation result is
        /// still mapped, with a null result. Every user column key on an item must exist in the
        /// project's user columns, or the name lookup throws KeyNotFoundException.
        /// </summary>
        public CostSummaryItemReportDto[] MapCostSummaryItems<TCostScheduleItemType>(Guid projectId,
            ICollection<TCostScheduleItemType> costScheduleItems,
            IEnumerable<ICostScheduleItemCalculationResult> calculationResult,
            ResourceUsageCalculator resourceUsageCalculator,
            Dictionary<Guid, string> userDefinedColumns,
            FormattingDto formattingSettings)
            where TCostScheduleItemType : ICostScheduleItem
        {
            var resourceNamesById = _resourceScheduleRepository.GetForRead(projectId).GetResourceNamesById();

            // Keyed by item id so each item finds its result with one lookup instead of scanning
            // the whole result list.
            var resultsById = calculationResult.ToDictionaryWithCapacity(i => i.Id);

            // Collects every id that some item names as its effective parent. For example, items A
            // (no parent) and B (parent A) give {A.Id}. GetHighlight uses this set to recognise a
            // top-level item that has children.
            var parentItems = costScheduleItems
                .Where(i => i.EffectiveParentId != Guid.Empty)
                .Select(i => i.EffectiveParentId)
                .ToHashSet();

            var udcNamesById = _projectPropertiesDomainService.GetScheduleProperties(projectId)
                .ProjectUserColumns
                .ToDictionary(k => k.Id, v => v.Name);

            var mappedResults = costScheduleItems.Select(i => MapCostSummaryItem(i,
                resultsById.TryGetValue(i.Id, out var result) ? result : null,
                resourceUsageCalculator,
                _pathExtractor.GetItemPath(i,
                    costScheduleItems.Cast<ICostScheduleItem>().ToArray(),
                    item => item.LineNumber.ToString(CultureInfo.InvariantCulture)),
                formattingSettings, parentItems, resourceNamesById,
                i.UserColumnValues.ToDictionary(k => udcNamesById[k.Key], v => v.Value)))
                .ToArray();

            return mappedResults;
        }

        public CostSummaryItemReportDto MapCostSummaryItem(ICostScheduleItem costScheduleItem,
            ICostScheduleItemCalculationResult calculationResult,
            ResourceUsageCalculator resourceUsageCalculator,
            string path,
            FormattingDto formatting,
            HashSet<Guid> parentIds,
            IDictionary<Guid, string> resourceNamesById,
            IDictionary<string, string> userDefinedColumnValues)
        {
            // A null result makes both flags false, so an item that has not been calculated is
            // treated as neither a summation line nor a formula line.
            var isSummationLine = calculationResult?.IsSummation == true;
            var isFormulaLine = calculationResult?.IsFormula == true;

            var mappedResult = MapCommon(costScheduleItem, calculationResult, resourceUsageCalculator, path,
                formatting, parentIds,
                resourceNamesById, isSummationLine, isFormulaLine,
                userDefinedColumnValues);

            // The dynamic dispatch picks the direct or overhead overload at runtime from the
            // actual types. If no overload fits, it throws RuntimeBinderException.
            mappedResult.ContributesToTotal = DoesItemContributeToTotal((dynamic) costScheduleItem, (dynamic) calculationResult);

            return mappedResult;
        }

        private CostSummaryItemReportDto MapCommon(ICostScheduleItem costScheduleItem,
            ICostScheduleItemCalculationResult calculationResult,
            ResourceUsageCalculator resourceUsageCalculator,
            string path,
            FormattingDto formatting,
            HashSet<Guid> parentIds,
            IDictionary<Guid, string> resourceNamesById,
            bool isSummationLine,
            bool isFormulaLine,
            IDictionary<string, string> userDefinedColumnValues)
        {
            // The rate, total, anticipated and carbon fields stay null when there is no result,
            // and ResourceUsage is then null instead of an empty mapping. UserDefinedColumnValues
            // gets a new dictionary, so the row does not share the caller's instance. A missing
            // ReferencedDefines becomes an empty dictionary, so readers need no null check.
            var mappedResult = new CostSummaryItemReportDto
            {
                Id = costScheduleItem.Id,
                Description = costScheduleItem.Description,
                Formula = costScheduleItem.Formula,
                Quantity = costScheduleItem.Quantity,
                LineNumber = costScheduleItem.LineNumber,
                Path = path,
                ItemNumber = costScheduleItem.ItemNumber,
                ItemType = costScheduleItem.ItemType,
                ItemState = costScheduleItem.ItemState,
                Unit = costScheduleItem.Unit,
                EstimatedRate = calculationResult?.EstimatedRate,
                EstimatedTotal = _filterOut.HeadingTotals(costScheduleItem, calculationResult),
                ResourceUsage = calculationResult != null
                    ? _resourceUsageReportDtoDomainService.Map(calculationResult.CostEstimateResourceUsage,
                        resourceUsageCalculator)
                    : null,
                ResourceName = ResolveResourceName(costScheduleItem.ResourceId, resourceNamesById),
                IsSummationLine = isSummationLine,
                Mode = costScheduleItem.Mode,
                ExcludedFromProject = costScheduleItem.ExcludedFromProject,
                IsTextOnly = costScheduleItem.Mode == CostScheduleItemMode.TextOnly,
                IsNonContributingFormula = costScheduleItem.IsNonContributingFormula,
                IsBold = costScheduleItem.Bold,
                IsUnderlined = costScheduleItem.Underline,
                IsItalics = costScheduleItem.Italics,
                Highlight = GetHighlight(costScheduleItem, formatting,
                    isSummationLine,
                    isFormulaLine,
                    parentIds),
                HasPreceedingPageBreak = costScheduleItem.HasPrecedingPageBreak,
                UserDefinedColumnValues = userDefinedColumnValues
                    .ToDictionary(k => k.Key, v => v.Value),
                AnticipatedRate = calculationResult?.AnticipatedRate,
                AnticipatedTotal = calculationResult?.AnticipatedTotal,
                AnticipatedPercentageDifference = calculationResult?.AnticipatedPercentageDifference,
                PositiveValueColour = formatting.ProjectSummaryPositiveValueForeground,
                NegativeValueColor = formatting.ProjectSummaryNegativeValueForeground,
                ReferencedDefines = calculationResult?.ReferencedDefines == null
                    ? new Dictionary<string, ReferencedDefineDto>()
                    : calculationResult.ReferencedDefines.ToDictionaryWithCapacity(k => k.Key,
                        v => new ReferencedDefineDto(v.Value.Scope, v.Value.Name, v.Value.Description, v.Value.Reference, v.Value.Value)),
                CarbonFactorUsage = calculationResult?.CarbonFactorUsage
            };

            return mappedResult;
        }

        /// <summary>
        /// Always returns a string and never null. It returns an empty string when the id is
        /// reported as null or empty, or when the id has no entry in resourceNamesById.
        /// </summary>
        private string ResolveResourceName(Guid? scheduleItemResourceId, IDictionary<Guid, string> resourceNamesById)
        {
            return scheduleItemResourceId.IsNullOrEmpty()
                ? string.Empty
                : resourceNamesById.TryGetValue(scheduleItemResourceId.Value, out var resourceName)
                    ? resourceName
                    : string.Empty;
        }

        /// <summary>
        /// Direct lines also drop out of the total when hidden; overhead lines have no hidden
        /// check. An item not yet calculated (no result) is not counted as excluded.
        /// </summary>
        private bool DoesItemContributeToTotal(IDirectCostScheduleItem costScheduleItem, IDirectCostScheduleItemCalculationResult costScheduleItemCalculationResult)
        {
            // A null result makes the last test null != true, which is true. For example, a
            // contributing, visible line with no result gives true && true && true = true.
            return costScheduleItem.IsContributingItem && !costScheduleItem.IsHidden && costScheduleItemCalculationResult?.IsEffectivelyExcluded != true;
        }

        private bool DoesItemContributeToTotal(IOverheadCostScheduleItem costScheduleItem, IOverheadCostScheduleItemCalculationResult costScheduleItemCalculationResult)
        {
            // This rule is the same as the direct one except for the hidden check. A contributing
            // overhead line whose result is effectively excluded gives true && false = false.
            return costScheduleItem.IsContributingItem && costScheduleItemCalculationResult?.IsEffectivelyExcluded != true;
        }

        /// <summary>
        /// Checks in order: the item's own Highlight, then SumHighlight for summation lines, then
        /// ParentHighlight for a top-level item that appears in parentIds, then ChildHighlight for
        /// any item with a parent, then the formula highlight. Otherwise it returns null. For
        /// example, a child formula line with no own highlight gets ChildHighlight, because the
        /// child test comes before the formula test.
        /// </summary>
        public static System.Windows.Media.Color? GetHighlight(ICostScheduleItem costScheduleItem,
            FormattingDto formatting,
            bool isSummationLine,
            bool isFormulaLine,
            HashSet<Guid> parentIds)
        {
            return costScheduleItem.Highlight
                   ?? (isSummationLine 
                       ? formatting.SumHighlight 
                       : costScheduleItem.EffectiveParentId == Guid.Empty && parentIds.Contains(costScheduleItem.Id) 
                           ? formatting.ParentHighlight 
                           : costScheduleItem.EffectiveParentId != Guid.Empty 
                               ? formatting.ChildHighlight
                               : isFormulaLine
                                   ? formatting.CostScheduleFormulaHighlight
                                   : (System.Windows.Media.Color?)null);
        }
    }
}
