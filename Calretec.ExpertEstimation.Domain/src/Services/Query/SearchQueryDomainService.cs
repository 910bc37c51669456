/*
 * Searches a project's direct cost estimates for a text and returns each hit tagged with the field
 * it was found in. The direct cost schedule is loaded for reading and joined to the project's cost
 * estimates by estimate id. Five separate queries then run over the same filtered schedule items:
 * description, formula, resource name, matrix item and tags. The queries are lazy and only run
 * when the result list is filled. A line that matches in several fields therefore yields one
 * result per field.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Search;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public partial class SearchQueryDomainService : DomainService, ISearchQueryDomainService
    {
        /// <summary>
        /// Dependencies supplied by the constructor; the search below reads the direct cost
        /// schedule, the resource schedule and the direct cost estimates query service.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITodoListRepository _todoListRepository;
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IResourceCalculationTemplatesRepository _calculationTemplatesRepository;
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;

        /// <summary>
        /// Stores each injected dependency as given, with no null checks.
        /// </summary>
        public SearchQueryDomainService(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            ITakeOffSetRepository takeOffSetRepository,
            ITodoListRepository todoListRepository,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            IMatricesRepository matricesRepository,
            IResourceCalculationTemplatesRepository calculationTemplatesRepository,
            ISpreadGroupsRepository spreadGroupsRepository,
            IMarginSettingsRepository marginSettingsRepository,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService
            )
        {
            this._directCostScheduleRepository = directCostScheduleRepository;
            this._overheadCostScheduleRepository = overheadCostScheduleRepository;
            this._resourceScheduleRepository = resourceScheduleRepository;
            this._takeOffSetRepository = takeOffSetRepository;
            this._todoListRepository = todoListRepository;
            this._quotationComparisonControllerService = quotationComparisonControllerService;
            this._subcontractorComparisonRepository = subcontractorComparisonRepository;
            this._matricesRepository = matricesRepository;
            this._calculationTemplatesRepository = calculationTemplatesRepository;
            this._spreadGroupsRepository = spreadGroupsRepository;
            this._marginSettingsRepository = marginSettingsRepository;
            this._directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            this._overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
        }

        /// <summary>
        /// Results are grouped by field in a fixed order (description, formula, resource, matrix,
        /// tags), not by schedule or estimate line; within a group they follow schedule item order.
        /// </summary>
        public DirectCostCostEstimatesSearchResultsDto SearchDirectCostCostEstimates(Guid projectId, string searchString)
        {
            // Both lookups are keyed by the project id, so the schedule items and estimates come
            // from the same project.
            var directCostSchedule = this._directCostScheduleRepository.GetForRead(projectId);
            var costEstimatesById = this._directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);

            // An item is kept only if it has a quantity, its estimate exists and that estimate has
            // lines; the ContainsKey test is what lets every query below index
            // costEstimatesById[item.CostEstimateId] without a missing-key exception, and ToArray
            // applies this filter once instead of once per query.
            var scheduleItems = directCostSchedule.ItemsById.Values
                .Where((i) => i.Quantity.HasValue && costEstimatesById.ContainsKey(i.CostEstimateId) && !costEstimatesById[i.CostEstimateId].Lines.IsNullOrEmpty())
                .ToArray();

            // Deferred query: each matching description line becomes one result carrying both the
            // estimate line and the schedule item that owns it.
            var literalDescriptionResults =
                from item in scheduleItems
                let costEstimate = costEstimatesById[item.CostEstimateId]
                from line in costEstimate.SearchCostEstimateField(l => l.Description, searchString)
                select new DirectCostCostEstimatesSearchResultDto()
                {
                    Content = line.Description,
                    CostEstimateLineId = line.Id,
                    CostEstimateLineNumber = line.LineNumber,
                    CostScheduleItemId = item.Id,
                    CostScheduleLineNumber = item.LineNumber,
                    Field = DirectCostCostEstimateSearchResultField.Description
                };

            // Same shape as the description query, matched against and reporting the formula text.
            var literalFormulaResults =
                from item in scheduleItems
                let costEstimate = costEstimatesById[item.CostEstimateId]
                from line in costEstimate.SearchCostEstimateField(l => l.Formula, searchString)
                select new DirectCostCostEstimatesSearchResultDto()
                {
                    Content = line.Formula,
                    CostEstimateLineId = line.Id,
                    CostEstimateLineNumber = line.LineNumber,
                    CostScheduleItemId = item.Id,
                    CostScheduleLineNumber = item.LineNumber,
                    Field = DirectCostCostEstimateSearchResultField.Formula
                };

            // Resource names are loaded once and shared by the resource query's selector and its
            // Content lookup.
            var resourceNamesById = this._resourceScheduleRepository.GetForRead(projectId)
                .GetResourceNamesById();

            // Lines hold a resource id rather than a name, so the selector turns each id into its
            // name for matching; a line with no resource id, or an id missing from the map, is
            // searched as an empty string.
            var literalResourceResults =
                from item in scheduleItems
                let costEstimate = costEstimatesById[item.CostEstimateId]
                from line in costEstimate.SearchCostEstimateField(l => l.ResourceId.IsNullOrEmpty() || !resourceNamesById.TryGetValue(l.ResourceId.Value, out var resourceName) ? string.Empty : resourceName , searchString)
                select new DirectCostCostEstimatesSearchResultDto()
                {
                    // Content reads the name back from the map by the line's resource id, the same
                    // value the selector produced.
                    Content = resourceNamesById[line.ResourceId.Value],
                    CostEstimateLineId = line.Id,
                    CostEstimateLineNumber = line.LineNumber,
                    CostScheduleItemId = item.Id,
                    CostScheduleLineNumber = item.LineNumber,
                    Field = DirectCostCostEstimateSearchResultField.ResourceName
                };

            // Matrix items are matched here directly rather than through SearchCostEstimateField:
            // every line of every kept estimate is paired with its item, and a pair is kept when
            // the matrix name or the matrix item name contains the text, ignoring case under the
            // invariant culture. The cast to object makes the null test a plain reference check.
            // Content is the identifier's ToString.
            var matrixResults = (
                from item in scheduleItems
                let costEstimate = costEstimatesById[item.CostEstimateId]
                from line in costEstimate.Lines
                select new { item, line })
                .Where((a) => (object)a.line.MatrixItemIdentifier != null && (a.line.MatrixItemIdentifier.MatrixName.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase) || a.line.MatrixItemIdentifier.MatrixItemName.SearchWithin(searchString, StringComparison.InvariantCultureIgnoreCase)))
                .Select((a) => new DirectCostCostEstimatesSearchResultDto()
                {
                    Content = a.line.MatrixItemIdentifier.ToString(),
                    CostEstimateLineId = a.line.Id,
                    CostEstimateLineNumber = a.line.LineNumber,
                    CostScheduleItemId = a.item.Id,
                    CostScheduleLineNumber = a.item.LineNumber,
                    Field = DirectCostCostEstimateSearchResultField.MatrixItem
                });

            // Tags are searched and reported as the line's whole tags text, not just the matching
            // part.
            var literalTagResults =
                from item in scheduleItems
                let costEstimate = costEstimatesById[item.CostEstimateId]
                from line in costEstimate.SearchCostEstimateField(l => l.Tags, searchString)
                select new DirectCostCostEstimatesSearchResultDto()
                {
                    Content = line.Tags,
                    CostEstimateLineId = line.Id,
                    CostEstimateLineNumber = line.LineNumber,
                    CostScheduleItemId = item.Id,
                    CostScheduleLineNumber = item.LineNumber,
                    Field = DirectCostCostEstimateSearchResultField.Tags
                };

            // Nothing has been searched yet; each AddRange below enumerates its query.
            List<DirectCostCostEstimatesSearchResultDto> results = new List<DirectCostCostEstimatesSearchResultDto>();

            // The order of these calls sets the result order. For example, a line whose
            // description and tags both contain "steel" gives two entries, the Description one
            // ahead of the Tags one.
            results.AddRange(literalDescriptionResults);
            results.AddRange(literalFormulaResults);
            results.AddRange(literalResourceResults);
            results.AddRange(matrixResults);
            results.AddRange(literalTagResults);

            // The list is returned inside the DTO as built, with no sorting or removal of
            // duplicates.
            return new DirectCostCostEstimatesSearchResultsDto()
            {
                Results = results
            };
        }
    }
}
