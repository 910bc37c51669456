/*
 * Turns a project's cost schedule items, direct or overhead, into report DTOs, one per item and in
 * input order. The public method builds two lookups once per call: one of cost estimates and one
 * of estimate calculation results, each merged from a direct and an overhead query service. For
 * each item it then pairs the item with its calculation result by Id and builds a path string from
 * the line numbers of the whole item set. It then dispatches on the item's runtime type. Both
 * mapping branches resolve the item's estimate, map its lines and resource usage through the
 * injected report services, name its resource and attach its linked notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Holds only injected collaborators. No state is kept between calls, so the estimate lookups
    /// are rebuilt on every call to the public method.
    /// </summary>
    public class CostScheduleItemReportDtoDomainService : DomainService, ICostScheduleItemReportDtoDomainService
    {
        /// <summary>
        /// Maps an estimate's lines into line DTOs, given the estimate's calculation result.
        /// </summary>
        private readonly ICostEstimateLineReportDtoDomainService _costEstimateLineReportDtoDomainService;
        /// <summary>
        /// Converts a ResourceUsage into its report form with the caller's calculator.
        /// </summary>
        private readonly IResourceUsageReportDtoDomainService _resourceUsageReportDtoDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;
        /// <summary>
        /// Builds each item's Path from its position among all items passed in, keyed by line
        /// number.
        /// </summary>
        private readonly IPathExtractor<ICostScheduleItem> _pathExtractor;
        /// <summary>
        /// Supplies EstimatedTotal from the item and its result in both mapping branches.
        /// </summary>
        private readonly IFilterOut _filterOut;

        public CostScheduleItemReportDtoDomainService(
            ICostEstimateLineReportDtoDomainService costEstimateLineReportDtoDomainService,
            IResourceUsageReportDtoDomainService resourceUsageReportDtoDomainService,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService,
            IPathExtractor<ICostScheduleItem> pathExtractor, IFilterOut filterOut)
        {
            _costEstimateLineReportDtoDomainService = costEstimateLineReportDtoDomainService;
            _resourceUsageReportDtoDomainService = resourceUsageReportDtoDomainService;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
            _pathExtractor = pathExtractor;
            _filterOut = filterOut;
        }

        /// <summary>
        /// Each item's result is found with SingleOrDefault on Id. No match gives null, which the
        /// mappers treat as "not calculated", and two results sharing an Id throw
        /// InvalidOperationException. Path segments use the invariant culture, so line number 1200
        /// becomes "1200" and not "1,200" or "1 200" under other locales.
        /// </summary>
        public CostScheduleItemReportDto[] MapCostScheduleItems<TCostScheduleItemType, TCostScheduleItemCalculationResultType>(Guid projectId,
            TCostScheduleItemType[] costScheduleItems, TCostScheduleItemCalculationResultType[] results,
            ResourceUsageCalculator resourceUsageCalculator, Dictionary<Guid, IResource> resources, FormattingDto formattingSettings,
            IReadOnlyDictionary<Guid, ItemNoteDto> itemNotesById)
            where TCostScheduleItemType : ICostScheduleItem
            where TCostScheduleItemCalculationResultType : ICostScheduleItemCalculationResult
        {
            // Direct and overhead estimates share one dictionary, so either kind of item can find
            // its estimate by CostEstimateId without knowing which service owns it.
            var estimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
            estimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
            estimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));

            // Same merge for estimate calculation results. These are keyed by the
            // CostEstimateCalculationResultId that the item's own result refers to.
            var estimateResultsById = new Dictionary<Guid, ICostEstimateCalculationResult>();
            estimateResultsById.AddRange(_directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId));
            estimateResultsById.AddRange(_overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId));

            // ToArray runs the mapping at once, so every query result above is used before this
            // method returns.
            return costScheduleItems
                .Select(costScheduleItem => MapCostScheduleItem(projectId, costScheduleItem, results.SingleOrDefault(r => r.Id == costScheduleItem.Id),
                    resourceUsageCalculator, _pathExtractor.GetItemPath(costScheduleItem, costScheduleItems.Cast<ICostScheduleItem>().ToArray(), j => j.LineNumber.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                    resources, estimatesById, estimateResultsById,
                    formattingSettings, itemNotesById))
                .ToArray();
        }

        /// <summary>
        /// Any item that is not an IDirectCostScheduleItem is cast to IOverheadCostScheduleItem. A
        /// type implementing neither throws InvalidCastException. The result is cast to the
        /// matching result interface; a null result survives the cast as null.
        /// </summary>
        private CostScheduleItemReportDto MapCostScheduleItem(Guid projectId, ICostScheduleItem costScheduleItem, ICostScheduleItemCalculationResult calculationResult, ResourceUsageCalculator resourceUsageCalculator, string path, Dictionary<Guid, IResource> resources, Dictionary<Guid, IUpdatableCostEstimate> estimatesById, Dictionary<Guid, ICostEstimateCalculationResult> estimateResultsById, FormattingDto formattingSettings, IReadOnlyDictionary<Guid, ItemNoteDto> itemNotesById)
        {
            return costScheduleItem is IDirectCostScheduleItem directCostScheduleItem
                ? MapDirectCostScheduleItem(projectId, directCostScheduleItem, (IDirectCostScheduleItemCalculationResult)calculationResult,
                    resourceUsageCalculator, path, resources, estimatesById, estimateResultsById,
                    formattingSettings, itemNotesById)
                : MapOverheadCostScheduleItem(projectId, (IOverheadCostScheduleItem)costScheduleItem, (IOverheadCostScheduleItemCalculationResult)calculationResult,
                    resourceUsageCalculator, path, resources, estimatesById, estimateResultsById,
                    formattingSettings, itemNotesById);
        }

        /// <summary>
        /// Gives an empty string, never null, when the id is null, when the extension judges it
        /// empty, or when no resource with that id is in the lookup.
        /// </summary>
        private string ResolveResourceName(Guid? scheduleItemResourceId, IDictionary<Guid, IResource> resourcesById)
        {
            if (scheduleItemResourceId.IsNullOrEmpty())
            {
                return string.Empty;
            }

            return resourcesById.TryGetValue(scheduleItemResourceId.Value, out var resource) ? resource.Name : string.Empty;
        }

        /// <summary>
        /// Builds the DTO for a direct item and also copies its matrix identifier and text styling,
        /// which the overhead branch leaves unset.
        /// </summary>
        private CostScheduleItemReportDto MapDirectCostScheduleItem(Guid projectId, IDirectCostScheduleItem costScheduleItem, IDirectCostScheduleItemCalculationResult calculationResult,
            ResourceUsageCalculator resourceUsageCalculator, string path, IDictionary<Guid, IResource> resourceLookups,
            Dictionary<Guid, IUpdatableCostEstimate> estimatesById, Dictionary<Guid, ICostEstimateCalculationResult> estimateCalculationResultsById,
            FormattingDto formattingSettings,
            IReadOnlyDictionary<Guid, ItemNoteDto> itemNotesById)
        {
            // Null when the item's estimate is in neither query's results. Every later use of
            // costEstimate is null-guarded.
            var costEstimate = estimatesById.GetValueOrDefault(costScheduleItem.CostEstimateId);
            // The estimate's calculation result is reachable only through the item's result. An
            // uncalculated item therefore maps its estimate lines with a null estimate result.
            var estimateCalculationResult = calculationResult != null ? estimateCalculationResultsById.GetValueOrDefault(calculationResult.CostEstimateCalculationResultId) : null;

            // Lines stay null when there is no estimate, and the DTO may carry that null unless
            // the quantity rule below replaces it.
            var costEstimateLines = costEstimate == null
                ? null
                : _costEstimateLineReportDtoDomainService.MapCostEstimateLines(projectId,
                    costEstimate.Lines, estimateCalculationResult,
                    resourceUsageCalculator, resourceLookups,
                    formattingSettings).ToList();

            // An empty ResourceUsage stands in for a missing result, so the resource usage mapper
            // always gets an object.
            var resourceUsage = calculationResult?.ResourceUsage ?? new ResourceUsage();

            // Styling, matrix and formula fields are copied as they stand. Every result-derived
            // field falls back to null, default or an empty collection when calculationResult is
            // null.
            var result = new CostScheduleItemReportDto
            {
                Id = costScheduleItem.Id,
                Description = costScheduleItem.Description,
                Quantity = costScheduleItem.Quantity,
                ResourceName = ResolveResourceName(costScheduleItem.ResourceId, resourceLookups),
                Unit = costScheduleItem.Unit,
                LineNumber = costScheduleItem.LineNumber,
                Mode = costScheduleItem.Mode,
                IsExcluded = costScheduleItem.ExcludedFromProject,
                EstimatedRate = calculationResult?.EstimatedRate,
                EstimatedTotal = _filterOut.HeadingTotals(costScheduleItem, calculationResult),
                ItemNumber = costScheduleItem.ItemNumber,
                ItemType = costScheduleItem.ItemType,
                HasPreceedingPageBreak = costScheduleItem.HasPrecedingPageBreak,
                CostEstimateLines = costScheduleItem.Quantity.GetValueOrDefault() == 0 ? new List<CostEstimateLineReportDto>() : costEstimateLines,
                CostEstimateCalulationMode = costEstimate?.Mode ?? default,
                CostEstimateTotalRepresents = costEstimate?.EstimateRepresents ?? default,
                ResourceUsage = _resourceUsageReportDtoDomainService.Map(resourceUsage, resourceUsageCalculator),
                ResourceTypeTotals = calculationResult == null ? new Dictionary<ResourceType, decimal?>() : (Dictionary<ResourceType, decimal?>) calculationResult.ResourceTypeTotals,
                Path = path,
                MatrixIdentifier = costScheduleItem.MatrixItemIdentifier,
                IsBold = costScheduleItem.Bold,
                IsItalics = costScheduleItem.Italics,
                IsUnderlined = costScheduleItem.Underline,
                UserDefinedColumnValues = costScheduleItem.UserColumnValues,
                Formula = costScheduleItem.Formula,
                ItemNotes = GetItemNotesForScheduleItem(costScheduleItem, itemNotesById)
            };
            return result;
        }

        /// <summary>
        /// Notes follow the order of LinkedItemNoteIds. Ids with no entry in the lookup are
        /// skipped, and an id linked twice yields the same note twice.
        /// </summary>
        private static List<ItemNoteDto> GetItemNotesForScheduleItem(ICostScheduleItem costScheduleItem, IReadOnlyDictionary<Guid, ItemNoteDto> itemNotesById)
        {
            // A null or empty lookup short-circuits to a new empty list, so the DTO never gets a
            // null ItemNotes.
            if ((itemNotesById == null) || (itemNotesById.Count == 0))
            {
                return new List<ItemNoteDto>();
            }

            return costScheduleItem.LinkedItemNoteIds
                .Where(itemNotesById.ContainsKey)
                .Select(noteId => itemNotesById[noteId])
                .ToList();
        }

        /// <summary>
        /// Mirrors the direct branch field for field, except MatrixIdentifier, IsBold, IsItalics
        /// and IsUnderlined, which keep their default values in the DTO.
        /// </summary>
        private CostScheduleItemReportDto MapOverheadCostScheduleItem(Guid projectId, IOverheadCostScheduleItem costScheduleItem, IOverheadCostScheduleItemCalculationResult calculationResult,
            ResourceUsageCalculator resourceUsageCalculator, string path, IDictionary<Guid, IResource> resourceLookups,
            Dictionary<Guid, IUpdatableCostEstimate> estimatesById, Dictionary<Guid, ICostEstimateCalculationResult> estimateCalculationResultsById,
            FormattingDto formattingSettings,
            IReadOnlyDictionary<Guid, ItemNoteDto> itemNotesById)
        {
            // Estimate lookup as in the direct branch, using the merged dictionary built by the
            // public method.
            var costEstimate = estimatesById.GetValueOrDefault(costScheduleItem.CostEstimateId);
            var estimateCalculationResult = calculationResult != null ? estimateCalculationResultsById.GetValueOrDefault(calculationResult.CostEstimateCalculationResultId) : null;
            // Overhead estimates go through the same line mapper, so line DTOs look alike for both
            // item kinds.
            var costEstimateLines = costEstimate == null
                ? null
                : _costEstimateLineReportDtoDomainService.MapCostEstimateLines(projectId,
                    costEstimate.Lines, estimateCalculationResult,
                    resourceUsageCalculator, resourceLookups,
                    formattingSettings).ToList();

            // Same fallback as the direct branch, giving the mapper an empty usage object when the
            // item has no result.
            var resourceUsage = calculationResult != null ? calculationResult.ResourceUsage : new ResourceUsage();

            // Quantity, result and estimate fallbacks match the direct branch, so both kinds
            // report an uncalculated item the same way.
            var result = new CostScheduleItemReportDto
            {
                Id = costScheduleItem.Id,
                Description = costScheduleItem.Description,
                Quantity = costScheduleItem.Quantity,
                ResourceName = ResolveResourceName(costScheduleItem.ResourceId, resourceLookups),
                Unit = costScheduleItem.Unit,
                LineNumber = costScheduleItem.LineNumber,
                Mode = costScheduleItem.Mode,
                IsExcluded = costScheduleItem.ExcludedFromProject,
                EstimatedRate = calculationResult?.EstimatedRate,
                EstimatedTotal = _filterOut.HeadingTotals(costScheduleItem, calculationResult),
                ItemNumber = costScheduleItem.ItemNumber,
                ItemType = costScheduleItem.ItemType,
                HasPreceedingPageBreak = costScheduleItem.HasPrecedingPageBreak,
                CostEstimateLines = costScheduleItem.Quantity.GetValueOrDefault() == 0 ? new List<CostEstimateLineReportDto>() : costEstimateLines,
                CostEstimateCalulationMode = costEstimate?.Mode ?? default,
                CostEstimateTotalRepresents = costEstimate?.EstimateRepresents ?? default,
                ResourceUsage = _resourceUsageReportDtoDomainService.Map(resourceUsage, resourceUsageCalculator),
                ResourceTypeTotals = calculationResult == null ? new Dictionary<ResourceType, decimal?>() : (Dictionary<ResourceType, decimal?>) calculationResult.ResourceTypeTotals,
                Path = path,
                UserDefinedColumnValues = costScheduleItem.UserColumnValues,
                Formula = costScheduleItem.Formula,
                ItemNotes = GetItemNotesForScheduleItem(costScheduleItem, itemNotesById)
            };
            // The DTO is returned to the public method, which keeps it at the same index as its
            // item.
            return result;
        }
    }
}
