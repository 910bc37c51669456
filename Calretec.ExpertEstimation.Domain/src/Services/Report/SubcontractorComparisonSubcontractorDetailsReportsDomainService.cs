/*
 * Builds the subcontractor details report for one project from data read through repositories: the
 * project, its messages, its subcontractor comparisons and their calculation results, the direct
 * cost schedule, and the resource schedule with its results. These are shaped into nested DTOs:
 * comparisons hold subcontractors, subcontractors hold per-item results, and each comparison also
 * gets a flat lookup of its items. One ResourceUsageCalculator, built from the resource results,
 * is shared by the cost estimate line mapping and the resource DTOs. Rate sources are worked out
 * once per comparison and passed down to the quoted-rate lookup for every item of every
 * subcontractor in it.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Exceptions.SubcontractorComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public sealed class SubcontractorComparisonSubcontractorDetailsReportsDomainService : DomainService, ISubcontractorComparisonSubcontractorDetailsReportsDomainService
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly ICostEstimateLineReportDtoDomainService _costEstimateLineReportDtoDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceReportDtoDomainService _resourceReportDtoDomainService;
        /// <summary>
        /// Created in the constructor rather than injected, and shared by every comparison in every
        /// call on this instance.
        /// </summary>
        private readonly RateSourceCalculator _rateSourceCalculator;

        public SubcontractorComparisonSubcontractorDetailsReportsDomainService(ISubcontractorComparisonRepository subcontractorComparisonRepository,
                                                                               ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository,
                                                                               IProjectRepository projectRepository,
                                                                               IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
                                                                               IDirectCostScheduleRepository directCostScheduleRepository,
                                                                               IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
                                                                               ICostEstimateLineReportDtoDomainService costEstimateLineReportDtoDomainService,
                                                                               IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
                                                                               IResourceScheduleRepository resourceScheduleRepository,
                                                                               IResourceReportDtoDomainService resourceReportDtoDomainService)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _projectRepository = projectRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _costEstimateLineReportDtoDomainService = costEstimateLineReportDtoDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceReportDtoDomainService = resourceReportDtoDomainService;

            // The two label strings are passed through as calculator options. Their meaning is
            // left to RateSourceCalculator.
            _rateSourceCalculator = new RateSourceCalculator(new RateSourceCalculatorOptions(
                "Self Performing Subcontractor",
                "Subcontractor"));
        }

        /// <summary>
        /// Every source is read by projectId alone, and the returned aggregates are used without
        /// null checks. showParentRows does not change what is built; it is only copied onto the
        /// report DTO's ShowParentAndHeadingItems flag.
        /// </summary>
        public GetSubcontractorComparisonSubcontractorDetailsReportResponse GetSubcontractorComparisonSubcontractorDetailsReport(Guid projectId, FormattingDto formattingSettings, bool showParentRows)
        {
            var project = _projectRepository.GetForRead(projectId);
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId);
            var subcontractorComparisons = _subcontractorComparisonRepository.GetForRead(projectId);
            var subcontractorComparisonResults = _subcontractorComparisonCalculationResultsRepository.GetForRead(projectId);
            var costScheduleSchedule = _directCostScheduleRepository.GetForRead(projectId);
            _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            // The same resource collection feeds both the comparison DTOs, where it is cast to
            // IResource and keyed by Id, and the resource section built further down.
            var resources = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values;
            var resourceCalculationResultsFlattened = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values;
            // OfType keeps only results that implement IBaseResourceCalculationResult and silently
            // drops any others. The calculator is then shared with both the comparison line
            // mapping and the resource DTOs, so resource usage is figured in one consistent way
            // across the report.
            var resourceUsageCalculator = new ResourceUsageCalculator(resourceCalculationResultsFlattened.OfType<IBaseResourceCalculationResult>());

            var subcontractorComparisonDtos = CreateComparisonDtos(
                projectId,
                subcontractorComparisons.Comparisons,
                subcontractorComparisonResults.Results,
                costScheduleSchedule.ItemsById,
                resources,
                resourceUsageCalculator,
                formattingSettings);

            // The resource section covers every resource in the schedule, not only those
            // referenced by a comparison.
            var resourceForReportDtos = _resourceReportDtoDomainService.CreateDtos(
                projectId,
                resources,
                resourceCalculationResultsFlattened,
                resourceUsageCalculator,
                formattingSettings);

            // Project messages and the tender number go through the constructor; the built
            // sections are set as properties.
            var dto = new SubcontractorComparisonSubcontractorDetailsReportDto(projectMessages.ProjectMessages, project.TenderNumber)
            {
                Comparisons = subcontractorComparisonDtos,
                Resources = resourceForReportDtos,
                ShowParentAndHeadingItems = showParentRows,
            };

            var response = new GetSubcontractorComparisonSubcontractorDetailsReportResponse
            {
                ReportDto = dto,
            };

            return response;
        }

        /// <summary>
        /// Returns an empty array for a null or empty comparison collection. Otherwise it emits one
        /// DTO per comparison, in input order. A comparison with no matching calculation result is
        /// left out of the report altogether rather than shown with zero totals.
        /// </summary>
        private SubcontractorComparisonSubcontractorDetailsReportComparisonDto[] CreateComparisonDtos(
            Guid projectId,
            IReadOnlyCollection<ISubcontractorComparison> comparisons,
            IReadOnlyCollection<ISubcontractorComparisonCalculationResult> comparisonResults,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
            IEnumerable<IUpdatableResource> resources,
            ResourceUsageCalculator resourceUsageCalculator,
            FormattingDto formattingSettings)
        {
            if (comparisons.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorComparisonSubcontractorDetailsReportComparisonDto>();
            }

            var comparisonDtos = new List<SubcontractorComparisonSubcontractorDetailsReportComparisonDto>();
            // Results are keyed by their own Id and looked up by comparison Id, so a result
            // belongs to the comparison whose Id it shares.
            var comparisonResultsById = comparisonResults?.ToDictionaryWithCapacity(k => k.Id);
            // Cast throws InvalidCastException if any resource does not implement IResource. The
            // resulting dictionary is passed down unchanged to every line mapping below.
            var resourcesById = resources.Cast<IResource>().ToDictionaryWithCapacity(item => item.Id);

            foreach (var comparison in comparisons)
            {
                // A missing entry yields null, which the next check turns into a skip.
                var comparisonResultsByIdForComparison = comparisonResultsById.GetValueOrDefault(comparison.Id);

                if (comparisonResultsByIdForComparison == null)
                {
                    continue;
                }

                // Computed from this comparison's subcontractors only, with Guid.Empty as the
                // second argument. The same model is reused for every subcontractor item of this
                // comparison when quoted rates are resolved.
                var calculatedRateSources = _rateSourceCalculator.GetCalculatedRateSources(comparison.Subcontractors, Guid.Empty);

                // Subcontractors and the item lookup are both built from comparison.Items. Item
                // results are matched against those items by cost schedule item Id.
                var dto = new SubcontractorComparisonSubcontractorDetailsReportComparisonDto()
                {
                    Id = comparison.Id,
                    Name = comparison.Name,
                    Description = comparison.Description,
                    Subcontractors = CreateComparisonSubcontractorDtos(projectId, comparison.Id, comparison.SelectedSubcontractorId, comparison.Items, comparison.Subcontractors, comparisonResultsByIdForComparison, resourcesById, calculatedRateSources, costScheduleItemsById, resourceUsageCalculator, formattingSettings),
                    Items = CreateSubcontractComparisonItemLookups(comparison.Id, comparison.Items, costScheduleItemsById),
                };

                comparisonDtos.Add(dto);
            }

            return comparisonDtos.ToArray();
        }

        /// <summary>
        /// Emits one DTO per subcontractor in input order, or an empty array for a null or empty
        /// collection. A subcontractor with no calculation result is still emitted, with Total 0
        /// and a null result passed to the line mapping.
        /// </summary>
        private SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto[] CreateComparisonSubcontractorDtos(
            Guid projectId,
            Guid comparisonId,
            Guid selectedSubcontractorId,
            IReadOnlyCollection<ISubcontractorComparisonItem> comparisonItems,
            IReadOnlyCollection<ISubcontractor> subcontractors,
            ISubcontractorComparisonCalculationResult comparisonResults,
            Dictionary<Guid, IResource> resourcesById,
            RateSourceCalculationModel calculatedRateSources,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
            ResourceUsageCalculator resourceUsageCalculator,
            FormattingDto formattingSettings)
        {
            if (subcontractors.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto>();
            }

            var resourceCostEstimateDtos = new List<SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto>(subcontractors.Count);
            // Passed down so that the quoted-rate lookup can reach other subcontractors of the
            // same comparison by Id.
            var subcontractorsById = subcontractors.ToDictionaryWithCapacity(item => item.Id);
            // Null when the comparison result carries no Results; the null-conditional lookup
            // below then leaves every subcontractorResult null.
            var subcontractorComparisonResultsById = comparisonResults.Results?.ToDictionaryWithCapacity(k => k.Id);

            foreach (var subcontractor in subcontractors)
            {
                var subcontractorResult = subcontractorComparisonResultsById?.GetValueOrDefault(subcontractor.Id);

                // Lines is dereferenced without a check, so every subcontractor must carry a cost
                // estimate.
                var costEstimate = subcontractor.CostEstimate;
                // Maps the subcontractor's independent cost estimate lines, paired with its
                // independent calculation result, or null when there is none.
                var resourceEstimateLows = _costEstimateLineReportDtoDomainService.MapCostEstimateLines(
                    projectId,
                    costEstimate.Lines,
                    subcontractorResult?.IndependentCostEstimateCalculationResult,
                    resourceUsageCalculator,
                    resourcesById,
                    formattingSettings);

                // Description is taken from Notes. IsSelectedSubcontractor is a plain Id match, so
                // at most one subcontractor per comparison is flagged when Ids are unique. For
                // example, a selectedSubcontractorId matching no subcontractor flags none of them.
                var subcontractorDto = new SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto
                {
                    Id = subcontractor.Id,
                    Name = subcontractor.Name,
                    Description = subcontractor.Notes,
                    ComparisonId = comparisonId,
                    Total = subcontractorResult?.Total ?? 0m,
                    IsSelectedSubcontractor = subcontractor.Id == selectedSubcontractorId,
                    IsSelfPerformingSubcontractor = subcontractor.IsSelfPerformingSubcontractor,
                    ItemResults = CreateComparisonItemResultDtos(projectId, subcontractor, comparisonItems, subcontractorResult?.Results, resourcesById, subcontractorsById, calculatedRateSources, costScheduleItemsById, resourceUsageCalculator, formattingSettings),
                    IndependentCostEstimateItems = resourceEstimateLows,
                    IsExcluded = subcontractor.IsExcluded,
                };

                resourceCostEstimateDtos.Add(subcontractorDto);
            }

            return resourceCostEstimateDtos.ToArray();
        }

        /// <summary>
        /// Walks the subcontractor's own items, not the comparison's items, so a comparison item
        /// that the subcontractor has no entry for produces no result DTO. Returns an empty array
        /// when the subcontractor has no items.
        /// </summary>
        private SubcontractorComparisonSubcontractorDetailsReportItemResultsDto[] CreateComparisonItemResultDtos(
            Guid projectId,
            ISubcontractor subcontractor,
            IReadOnlyCollection<ISubcontractorComparisonItem> comparisonItems,
            ICollection<ISubcontractorItemCalculationResult> subcontractorItemResults,
            IDictionary<Guid, IResource> resourcesById,
            IDictionary<Guid, ISubcontractor> subcontractorById,
            RateSourceCalculationModel calculatedRateSources,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
            ResourceUsageCalculator resourceUsageCalculator,
            FormattingDto formattingSettings)
        {
            if (subcontractor.Items.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorComparisonSubcontractorDetailsReportItemResultsDto>();
            }

            var subcontractorItemResultDtos = new List<SubcontractorComparisonSubcontractorDetailsReportItemResultsDto>();
            // Null when no item results were passed; each item then gets a null calculation
            // result.
            var itemResultsById = subcontractorItemResults?.ToDictionaryWithCapacity(k => k.Id);

            foreach (var item in subcontractor.Items)
            {
                // Linear search per item, matched on cost schedule item Id; when several
                // comparison items share that Id, the first one wins.
                var comparisonItem = comparisonItems.FirstOrDefault(comparisonItem => comparisonItem.CostScheduleItemId == item.CostScheduleItemId);

                if (comparisonItem == null)
                {
                    // A single unmatched item aborts the whole report, not just this
                    // subcontractor. The exception carries the subcontractor item's Id.
                    throw new SubcontractorComparisonItemNotFoundException(item.Id, $"Unable to find {nameof(ISubcontractorComparisonItem)} for Subcontractor {subcontractor.Name}");
                }

                // Starts as null so that, when the results dictionary is null and TryGetValue is
                // never called, the item is treated as having no result.
                ISubcontractorItemCalculationResult itemCalculationResult = null;

                // Uses the calculation service's own static quoted-rate logic, so the report shows
                // the rate the calculation used. The rate comes from the subcontractor, the
                // sibling subcontractors by Id, the schedule items and this comparison's rate
                // sources.
                var quotedRate = SubcontractorComparisonCalculationDomainService.GetQuotedRate(subcontractor, subcontractorById, item, comparisonItem.CostScheduleItemId, costScheduleItemsById, calculatedRateSources);
                itemResultsById?.TryGetValue(item.Id, out itemCalculationResult);

                // item.CostEstimate is dereferenced without a check, so every subcontractor item
                // must carry one. The lines are paired with the item's cost estimate result, or
                // with null.
                var resourceEstimateLows = _costEstimateLineReportDtoDomainService.MapCostEstimateLines(
                    projectId,
                    item.CostEstimate.Lines,
                    itemCalculationResult?.CostEstimateCalculationResult,
                    resourceUsageCalculator,
                    resourcesById,
                    formattingSettings);

                // With no calculation result, the nullable values stay null while Total falls back
                // to 0 and EffectiveFactor to 1. QuotedTotalIncludingIndependentValue is null as a
                // whole when there is no result. When there is one, a missing part counts as zero:
                // a factored quote of 1200 with no allocated independent total gives 1200.
                // CostEstimateValue needs CostEstimateCalculationResult to be set whenever a
                // result exists.
                var itemDto = new SubcontractorComparisonSubcontractorDetailsReportItemResultsDto()
                {
                    CostScheduleItemId = item.CostScheduleItemId,
                    CostEstimateItems = resourceEstimateLows.ToList(),
                    CostEstimateMode = item.CostEstimate.Mode,
                    CostEstimateValue = itemCalculationResult?.CostEstimateCalculationResult.Total,
                    QuotedRate = quotedRate,
                    QuotedTotalFactored = itemCalculationResult?.QuotedTotalFactored,
                    IndependentCostEstimateTotal = itemCalculationResult?.IndependentCostEstimateAllocatedTotal,
                    IndependentCostEstimatePercentage = item.IndependentCostEstimatePercent,
                    RateSourceSubcontractorId = item.RateSourceSubcontractorId,
                    QuotedTotalIncludingIndependentValue = itemCalculationResult?.QuotedTotalFactored.GetValueOrDefault() + itemCalculationResult?.IndependentCostEstimateAllocatedTotal.GetValueOrDefault(),
                    Total = itemCalculationResult?.Total ?? 0,
                    EffectiveFactor = itemCalculationResult?.EffectiveFactor ?? 1m,
                    Quantity = comparisonItem?.Quantity ?? 0m,
                    OverrideQuantity = item.OverrideQuantity,
                    EstimatedQuantity = comparisonItem?.EstimatedQuantity,
                    OverrideEstimatedQuantity = item.OverrideEstimatedQuantity,
                    Comments = item.Comments,
                    ResourceState = item.ResourceState
                };

                subcontractorItemResultDtos.Add(itemDto);
            }

            return subcontractorItemResultDtos.ToArray();
        }

        /// <summary>
        /// Builds one lookup row per comparison item, in input order, enriched with details of its
        /// cost schedule item. ItemId carries the cost schedule item Id, not an Id of the
        /// comparison item.
        /// </summary>
        private SubcontractorComparisonSubcontractorDetailsReportItemDto[] CreateSubcontractComparisonItemLookups(Guid comparisonId, IReadOnlyCollection<ISubcontractorComparisonItem> comparisonItems, IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById)
        {
            if (comparisonItems.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorComparisonSubcontractorDetailsReportItemDto>();
            }

            var dtos = new List<SubcontractorComparisonSubcontractorDetailsReportItemDto>(comparisonItems.Count);

            foreach (var comparisonItem in comparisonItems)
            {
                // A missing or null schedule dictionary, or an Id absent from it, gives a row with
                // an empty description, a null item number and line number 0, rather than an
                // error.
                var scheduleItem = costScheduleItemsById?.GetValueOrDefault(comparisonItem.CostScheduleItemId);

                var dto = new SubcontractorComparisonSubcontractorDetailsReportItemDto
                {
                    ComparisonId = comparisonId,
                    ItemId = comparisonItem.CostScheduleItemId,
                    ResourceId = comparisonItem.ResourceId,
                    Description = scheduleItem?.Description ?? string.Empty,
                    ItemNumber = scheduleItem?.ItemNumber,
                    LineNumber = scheduleItem?.LineNumber ?? 0,
                    Quantity = comparisonItem.Quantity,
                    EstimatedQuantity = comparisonItem.EstimatedQuantity,
                };

                dtos.Add(dto);
            }
            // Rows keep the order of the comparison items, so their order is not taken from the
            // schedule's line numbers.
            return dtos.ToArray();
        }
    }
}
