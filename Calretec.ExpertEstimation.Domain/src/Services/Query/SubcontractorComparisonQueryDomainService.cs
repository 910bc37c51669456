/*
 * Serves read-only views of a project's subcontractor comparisons. Each public method loads the
 * comparison aggregate by project id and, where needed, the stored calculation results and the
 * direct cost schedule, then turns the matching entities into DTOs. The analysis path joins three
 * sources: comparison items, each subcontractor's items, and the per-item calculation results. It
 * reads them through nested dictionaries built once per call, then walks every comparison item and
 * every subcontractor to produce rates and totals. Nothing is written back, and no state changes
 * between calls except the rate source calculator built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using IIdentifiable = Calretec.ExpertEstimation.Interfaces.IIdentifiable;
using SubcontractorComparisonDto = Calretec.ExpertEstimation.WebServices.SubcontractorComparison.SubcontractorComparisonDto;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public sealed class SubcontractorComparisonQueryDomainService : DomainService, ISubcontractorComparisonQueryDomainService
    {
        /// <summary>
        /// Repository for the comparison aggregate; every public method starts by reading it for
        /// the project.
        /// </summary>
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        /// <summary>
        /// Holds the stored calculation results, keyed by comparison id and then by subcontractor
        /// id. Read by the analysis and summary methods, which need figures that were already
        /// calculated.
        /// </summary>
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        /// <summary>
        /// Builds the managed-defines list DTO that is attached after each cost estimate is
        /// translated.
        /// </summary>
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;
        private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;
        /// <summary>
        /// Built once per service instance in the constructor and shared by every analysis call. It
        /// takes no per-project input.
        /// </summary>
        private readonly RateSourceCalculator _rateSourceCalculator;

        public SubcontractorComparisonQueryDomainService(
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IManagedDefinesDtoDomainService managedDefinesDtoDomainService,
            ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
            _subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
            // Creates the calculator with two fixed label strings in its options. Changing them
            // changes what every analysis call receives from GetCalculatedRateSources.
            _rateSourceCalculator = new RateSourceCalculator(new RateSourceCalculatorOptions("Self Performing Subcontractor", "Subcontractor"));
        }

        public SubcontractorComparisonDto[] GetSubcontractorComparisons(Guid projectId)
        {
            // Yields one DTO per comparison, in the order the aggregate lists them. Only the
            // project id and comparison id are passed, so the DTO service does its own lookup for
            // each comparison.
            return _subcontractorComparisonRepository
                .GetForRead(projectId)
                .Comparisons
                .Select(c => _subcontractorComparisonDtoDomainService.ToDto(projectId, c.Id))
                .ToArray();
        }

        public GetSubcontractorItemCostEstimateResponse GetSubcontractorItemCostEstimate(Guid projectId, GetSubcontractorItemCostEstimateRequest request)
        {
            // Single throws InvalidOperationException when no entry or more than one entry
            // matches. So an unknown comparison, subcontractor or item id fails here rather than
            // returning null.
            var comparison = _subcontractorComparisonRepository.GetForRead(projectId).Comparisons.Single(c => c.Id == request.SubcontractorComparisonId);
            var subcontractor = comparison.Subcontractors.Single(s => s.Id == request.SubcontractorId);
            var subcontractorItem = subcontractor.Items.Single(i => i.Id == request.SubcontractorItemId);

            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);

            // A subcontractor item points to its comparison item, and the comparison item holds
            // the cost schedule item id. That two-step hop is how the item's schedule quantity is
            // reached.
            var subcontractorComparisonItem = comparison.Items.Single(i => i.Id == subcontractorItem.SubcontractorComparisonItemId);

            // The schedule can lack the referenced line. This raises a domain exception instead of
            // the KeyNotFoundException a plain indexer would throw.
            if (!directCostSchedule.ItemsById.TryGetValue(subcontractorComparisonItem.CostScheduleItemId, out IDirectCostScheduleItem item))
            {
                throw new DirectCostScheduleItemNotFoundException(subcontractorComparisonItem.CostScheduleItemId);
            }

            // The estimate is scaled by the schedule line's quantity, and a null quantity becomes
            // 0. The DTO takes the requested subcontractor item id as its id.
            var response = new GetSubcontractorItemCostEstimateResponse
            {
                CostEstimate = CostEstimateTranslation.ToDto<CostEstimateDto>(
                    subcontractorItem.CostEstimate,
                    request.SubcontractorItemId,
                    string.Empty,
                    item.Quantity ?? 0)
            };

            // Overwrites the defines set by the translation with the project-aware list built from
            // the estimate's own managed defines.
            response.CostEstimate.ManagedDefines = _managedDefinesDtoDomainService.CreateDefinesListDto(projectId, subcontractorItem.CostEstimate.ManagedDefines);

            return response;
        }

        public GetSubcontractorComparisonCostEstimateResponse GetSubcontractorCostEstimate(
            Guid projectId,
            GetSubcontractorComparisonCostEstimateRequest request)
        {
            var comparison = _subcontractorComparisonRepository.GetForRead(projectId).Comparisons.Single(c => c.Id == request.SubcontractorComparisonId);
            var subcontractor = comparison.Subcontractors.Single(s => s.Id == request.SubcontractorId);

            // A subcontractor-level estimate has no single schedule line, so a quantity of one is
            // passed. The DTO id is the subcontractor id.
            var costEstimateDto = CostEstimateTranslation.ToDto<CostEstimateDto>(
                subcontractor.CostEstimate,
                request.SubcontractorId,
                string.Empty,
                decimal.One);

            costEstimateDto.ManagedDefines = _managedDefinesDtoDomainService.CreateDefinesListDto(projectId, subcontractor.CostEstimate.ManagedDefines);

            var response = new GetSubcontractorComparisonCostEstimateResponse { CostEstimate = costEstimateDto };

            return response;
        }

        public SubcontractorComparisonAnalysisDto GetSubcontractorComparisonAnalysis(Guid projectId, Guid subcontractorComparisonId)
        {
            // SingleOrDefault returns null for an unknown id, which becomes a null response. Two
            // comparisons sharing the id would still throw.
            var comparison = _subcontractorComparisonRepository
                .GetForRead(projectId)
                .Comparisons
                .SingleOrDefault(c => c.Id == subcontractorComparisonId);

            if (comparison == null)
            {
                return null;
            }

            // Calculation results share the comparison's id. Missing results mean the comparison
            // exists but has not been calculated, which is reported as IsCalculated = false with
            // no Results.
            var result = _subcontractorComparisonCalculationResultsRepository
                .GetForRead(projectId)
                .Results
                .SingleOrDefault(r => r.Id == subcontractorComparisonId);

            if (result == null)
            {
                return new SubcontractorComparisonAnalysisDto { IsCalculated = false };
            }

            var costScheduleItemsById = _directCostScheduleRepository.GetForRead(projectId).ItemsById;

            // Outer key is the subcontractor id. The inner dictionary maps each comparison item id
            // to that subcontractor's item, so an item is found by subcontractor and comparison
            // item.
            var subcontractorItemsByComparisonItemId = comparison
                .Subcontractors
                .ToDictionaryWithCapacity(
                    s => s.Id,
                    s => s.Items.ToDictionaryWithCapacity(si => si.SubcontractorComparisonItemId));

            // Outer key is the subcontractor result id, which matches the subcontractor id. The
            // inner dictionary maps each item result id to its result, and that id matches the
            // subcontractor item id used in the lookup in GetSubcontractorAnalysis.
            var resultsById = result
                .Results
                .ToDictionaryWithCapacity(
                    sr => sr.Id,
                    sr => sr.Results.ToDictionaryWithCapacity(sir => sir.Id));

            // Rate sources are computed once for all subcontractors and shared across every item,
            // instead of being recalculated per row.
            var calculatedRateSources = _rateSourceCalculator.GetCalculatedRateSources(comparison.Subcontractors);

            // ToArray enumerates the lazy iterators here, so any missing-key exception from the
            // lookups surfaces inside this call.
            var toReturn = new SubcontractorComparisonAnalysisDto
            {
                IsCalculated = true,
                Results = GetSubcontractorComparisonAnalysisItems(comparison, subcontractorItemsByComparisonItemId, resultsById, costScheduleItemsById, calculatedRateSources).ToArray()
            };

            return toReturn;
        }

        public GetSubcontractorCostEstimateSummaryResponse GetSubcontractorCostEstimateSummary(
            Guid projectId,
            GetSubcontractorCostEstimateSummaryRequest request)
        {
            // FirstOrDefault takes the first match and tolerates duplicate ids. A missing
            // comparison is turned into a domain exception with a message.
            var comparison = _subcontractorComparisonRepository
                .GetForRead(projectId)
                .Comparisons
                .FirstOrDefault(c => c.Id == request.SubcontractorComparisonId);

            if (comparison == null)
            {
                throw new ExpertEstimationException("Subcontractor Comparison does not exist");
            }

            // get the right comparison result
            var comparisonResult = _subcontractorComparisonCalculationResultsRepository
                .GetForRead(projectId)
                .Results
                .FirstOrDefault(c => c.Id == request.SubcontractorComparisonId);
            if (comparisonResult == null)
            {
                throw new ExpertEstimationException("Subcontractor Comparison Result does not exist");
            }
            // An unknown subcontractor id does not throw. Both estimate and calculatedEstimate
            // become null and are passed as null to ToSummaryDto.
            var estimate = comparison.Subcontractors?.FirstOrDefault(s => s.Id == request.SubcontractorId)?.CostEstimate;
            var calculatedEstimate = comparisonResult.Results?.FirstOrDefault(s => s.Id == request.SubcontractorId)?.IndependentCostEstimateCalculationResult;

            // calculated cost estimate
            return new GetSubcontractorCostEstimateSummaryResponse
            {
                CostEstimateSummary = CostEstimateTranslation.ToSummaryDto(estimate, calculatedEstimate)
            };
        }

        public GetSubcontractorItemCostEstimateSummaryResponse GetSubcontractorItemCostEstimateSummary(
            Guid projectId,
            GetSubcontractorItemCostEstimateSummaryRequest request)
        {
            // Follows the same pattern as the subcontractor-level summary, except that an item is
            // also selected inside the chosen subcontractor.
            var comparison = _subcontractorComparisonRepository
                .GetForRead(projectId)
                .Comparisons
                .FirstOrDefault(c => c.Id == request.SubcontractorComparisonId);
            if (comparison == null)
            {
                throw new ExpertEstimationException("Subcontractor Comparison does not exist");
            }

            // get the right comparison result
            var comparisonResult = _subcontractorComparisonCalculationResultsRepository.GetForRead(projectId)
                .Results.FirstOrDefault(c => c.Id == request.SubcontractorComparisonId);

            if (comparisonResult == null)
            {
                throw new ExpertEstimationException("Subcontractor Comparison Result does not exist");
            }

            // The subcontractor item is chosen by matching its CostScheduleItemId against the
            // request's ScheduleItemId, not by the subcontractor item's own id.
            var estimate = comparison.Subcontractors?.FirstOrDefault(s => s.Id == request.SubcontractorId)?.Items?.FirstOrDefault(i => i.CostScheduleItemId == request.ScheduleItemId)?.CostEstimate;
            // The item result is matched by the id of the selected cost estimate. When no estimate
            // was found, the lambda compares against null and the summary receives null calculated
            // figures.
            var calculatedEstimate = comparisonResult.Results?.FirstOrDefault(s => s.Id == request.SubcontractorId)?.Results?.FirstOrDefault(i => i.Id == estimate?.Id);

            // calculated cost estimate
            return new GetSubcontractorItemCostEstimateSummaryResponse
            {
                CostEstimateSummary = CostEstimateTranslation.ToSummaryDto(estimate, calculatedEstimate?.CostEstimateCalculationResult)
            };
        }

        /// <summary>
        /// Lazy iterator yielding one row per comparison item, in the order of comparison.Items.
        /// Each row carries the schedule line's descriptive fields and one entry per subcontractor.
        /// </summary>
        private IEnumerable<SubcontractorComparisonItemAnalysisDto> GetSubcontractorComparisonAnalysisItems(
            ISubcontractorComparison comparison,
            IDictionary<Guid, Dictionary<Guid, ISubcontractorItem>> subcontractorItemsByComparisonItemId,
            IDictionary<Guid, Dictionary<Guid, ISubcontractorItemCalculationResult>> subcontractorResultsById,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
            RateSourceCalculationModel calculatedRateSources)
        {
            foreach (var comparisonItem in comparison.Items)
            {
                // The indexer throws KeyNotFoundException if a comparison item refers to a
                // schedule line that no longer exists.
                var directCostScheduleItem = costScheduleItemsById[comparisonItem.CostScheduleItemId];
                var subcontractorResults = GetSubcontractorAnalysis(
                    comparison,
                    comparisonItem,
                    directCostScheduleItem,
                    subcontractorItemsByComparisonItemId,
                    subcontractorResultsById,
                    calculatedRateSources,
                    costScheduleItemsById);

                yield return new SubcontractorComparisonItemAnalysisDto
                {
                    LineNumber = directCostScheduleItem.LineNumber,
                    ItemNumber = directCostScheduleItem.ItemNumber,
                    Description = directCostScheduleItem.Description,
                    Quantity = directCostScheduleItem.Quantity,
                    Unit = directCostScheduleItem.Unit,
                    SubcontractorResults = subcontractorResults.ToArray()
                };
            }
        }

        /// <summary>
        /// Lazy iterator yielding one entry per subcontractor for a single comparison item, in the
        /// order of comparison.Subcontractors. The caller's ToArray drives it.
        /// </summary>
        private static IEnumerable<SubcontractorAnalysisDto> GetSubcontractorAnalysis(
            ISubcontractorComparison comparison,
            ISubcontractorComparisonItem comparisonItem,
            ICostScheduleItem costScheduleItem,
            IDictionary<Guid, Dictionary<Guid, ISubcontractorItem>> subcontractorItemsByComparisonItemId,
            IDictionary<Guid, Dictionary<Guid, ISubcontractorItemCalculationResult>> subcontractorResultsById,
            RateSourceCalculationModel calculatedRateSources,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById)
        {
            // Rebuilt for each comparison item because GetQuotedRate needs subcontractors by id,
            // for example to follow another subcontractor as a rate source.
            var subcontractorsById = comparison
                .Subcontractors
                .ToDictionaryWithCapacity(item => item.Id);

            foreach (var subcontractor in comparison.Subcontractors)
            {
                // Both lookups use indexers. Every subcontractor must have an item for every
                // comparison item and a stored result for that item, or a KeyNotFoundException
                // ends the analysis.
                var subcontractorItem = subcontractorItemsByComparisonItemId[subcontractor.Id][comparisonItem.Id];
                var subcontractorResultItem = subcontractorResultsById[subcontractor.Id][subcontractorItem.Id];

                var costEstimateFactoredTotal = subcontractorResultItem.CostEstimateCalculationResult.Total;

                var subcontractorFactoredTotal = subcontractorResultItem.Total;

                // Rate per unit of the schedule line. For example, a total of 5000 over a quantity
                // of 250 gives 20. A null or zero quantity yields 0, which avoids dividing by
                // zero.
                var subcontractorRate = costScheduleItem.Quantity.IsNotNullOrZero() ? subcontractorFactoredTotal / costScheduleItem.Quantity : 0;

                // Self-performing subcontractors always report 0. For the others, a missing
                // allocated total also becomes 0.
                var independentCostEstimateAllocatedTotal = subcontractor.IsSelfPerformingSubcontractor ? 0 : (subcontractorResultItem.IndependentCostEstimateAllocatedTotal ?? 0);

                // The quoted rate is computed by the calculation domain service using the shared
                // rate sources and the full schedule. The analysis therefore shows the same rate
                // the calculation would use.
                var quotedRate = SubcontractorComparisonCalculationDomainService.GetQuotedRate(
                    subcontractor,
                    subcontractorsById,
                    subcontractorItem,
                    comparisonItem.CostScheduleItemId,
                    costScheduleItemsById,
                    calculatedRateSources);

                // RateSourceSubcontractorId is copied from the item, so the client can see which
                // subcontractor the item's rate was taken from.
                yield return new SubcontractorAnalysisDto
                {
                    SubcontractorId = subcontractor.Id,
                    QuotedRate = quotedRate,
                    QuotedTotalFactored = subcontractorResultItem.QuotedTotalFactored,
                    IndependentCostEstimateTotal = independentCostEstimateAllocatedTotal,
                    CostEstimateTotal = costEstimateFactoredTotal,
                    SubcontractorRate = subcontractorRate,
                    Total = subcontractorFactoredTotal,
                    RateSourceSubcontractorId = subcontractorItem.RateSourceSubcontractorId,
                };
            }
        }
    }
}
