using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public sealed class SubcontractorComparisonsReportsDomainService : DomainService, ISubcontractorComparisonsReportsDomainService
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        public SubcontractorComparisonsReportsDomainService(
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository,
            IProjectRepository projectRepository,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _projectRepository = projectRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        /// <summary>
        /// The project id is passed in explicitly; the request object itself is not read here.
        /// </summary>
        public GetSubcontractorComparisonsReportResponse GetSubcontractorComparisonsReport(Guid projectId, GetSubcontractorComparisonsReportRequest request)
        {
            var project = _projectRepository.GetForRead(projectId);
            var reportDto = new SubcontractorComparisonsReportDto(
                _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages,
                project.TenderNumber)
            {
                SubcontractorComparisonItems = GetSubcontractorComparisons(projectId)
            };

            return new GetSubcontractorComparisonsReportResponse()
            {
                ReportDto = reportDto
            };
        }

        /// <summary>
        /// Returns an empty string when there is no result for the selected subcontractor;
        /// otherwise the wording depends on whether that subcontractor self-performs.
        /// </summary>
        public static string CreateStatus(bool isSelfPerformingSubcontractor, ISubcontractorCalculationResult selectedSubContractorResult)
        {
            if (selectedSubContractorResult == null)
            {
                return string.Empty;
            }

            // status must include unpriced items and may include self-performed warnings
            if (isSelfPerformingSubcontractor)
            {
                // For a self-performing subcontractor, an item with a zero cost estimate total
                // counts as unpriced, and only that count is reported, e.g. "1 unpriced self
                // performed item".
                var unpricedExternalSubResults = selectedSubContractorResult.Results?.Count(i => i.CostEstimateCalculationResult.Total.IsZero());
                return $"{unpricedExternalSubResults} unpriced self performed {(unpricedExternalSubResults == 1 ? "item" : "items")}";
            }

            // An item can count both as unpriced and as self-performed. Example: factored quotes
            // 0, null and 500 with cost estimate totals 0, 200 and 0 give 2 unpriced and 1
            // self-performed, so the status reads "2 unpriced items and 1 item has self performed
            // value".
            var unpricedCount = selectedSubContractorResult.Results.Count(i => i.QuotedTotalFactored.IsNullOrZero());
            var status = $"{unpricedCount} unpriced {(unpricedCount == 1 ? "item" : "items")}";
            var selfPerformed = selectedSubContractorResult.Results.Count(i => !i.CostEstimateCalculationResult.Total.IsZero());
            if (selfPerformed > 0)
            {
                status =
                    $"{status} and {selfPerformed} {(selfPerformed == 1 ? "item has" : "items have")} self performed value";
            }

            return status;
        }

        /// <summary>
        /// Leaves the status unchanged when no subcontractor is excluded. Otherwise it adds the
        /// excluded count on a new line, or uses the count alone when the status is blank, e.g. "1
        /// unpriced item\n2 excluded subcontractors".
        /// </summary>
        private static string AppendExcludedSubcontractorsToStatus(string status, IEnumerable<ISubcontractor> subcontractors)
        {
            var excludedSubcontractorCount = subcontractors.Count(s => s.IsExcluded);
            if (excludedSubcontractorCount == 0)
            {
                return status;
            }

            var excludedStatus = $"{excludedSubcontractorCount} excluded subcontractors";
            return string.IsNullOrWhiteSpace(status)
                ? excludedStatus
                : $"{status}\n{excludedStatus}";
        }

        private List<SubcontractorComparisonsReportItemDto> GetSubcontractorComparisons(Guid projectId)
        {
            var comparisons = _subcontractorComparisonRepository.GetForRead(projectId).Comparisons;
            var results = _subcontractorComparisonCalculationResultsRepository.GetForRead(projectId);
            var comparisonResultsById = results.Results.ToDictionaryWithCapacity(k => k.Id);
            // Keeps the order of the comparisons from the repository; calculation results are
            // matched to comparisons through their Id.
            return comparisons.Select(c => GetSubcontractorComparisonsReportItemDto(c, comparisonResultsById)).ToList();
        }

        private static SubcontractorComparisonsReportItemDto GetSubcontractorComparisonsReportItemDto(ISubcontractorComparison c, Dictionary<Guid, ISubcontractorComparisonCalculationResult> comparisonResultsById)
        {
            var selectedSubContractorId = c.SelectedSubcontractorId;
            // A comparison with no calculation result gets a null here, so its rank and percent
            // difference default to 0.
            var selectedSubContractorComparisonResult = comparisonResultsById.GetValueOrDefault(c.Id);
            var selectedSubContractor = c.Subcontractors.FirstOrDefault(s => s.Id == selectedSubContractorId);

            var reportDto = new SubcontractorComparisonsReportItemDto
            {
                Id = c.Id,
                Name = c.Name,
                Description = c.Description,
                SelectedSubcontractorName = selectedSubContractor?.Name ?? string.Empty,
                Rank = selectedSubContractorComparisonResult?.Rank ?? 0,
                PercentDifference = selectedSubContractorComparisonResult?.PercentDifference ?? 0,
                Status = string.Empty
            };

            // Without per-subcontractor results, the status shows only the excluded count and the
            // four totals are left unset.
            if (selectedSubContractorComparisonResult?.Results == null)
            {
                reportDto.Status = AppendExcludedSubcontractorsToStatus(reportDto.Status, c.Subcontractors);
                return reportDto;
            }

            // If the selected subcontractor has no result, CreateStatus gets null and returns an
            // empty string. If the selected subcontractor is not in the list, it is treated as not
            // self-performing.
            var selectedSubContractorResult = selectedSubContractorComparisonResult.Results.FirstOrDefault(r => r.Id == selectedSubContractorId);
            reportDto.Status = CreateStatus(selectedSubContractor?.IsSelfPerformingSubcontractor ?? false, selectedSubContractorResult);
            reportDto.Status = AppendExcludedSubcontractorsToStatus(reportDto.Status, c.Subcontractors);
            reportDto.QuotedTotal = selectedSubContractorComparisonResult.QuotedTotal;
            reportDto.IndependentCostEstimateTotal = selectedSubContractorComparisonResult.IndependentCostEstimateTotal;
            reportDto.SelfPerformingTotal = selectedSubContractorComparisonResult.SelfPerformingTotal;
            reportDto.Total = selectedSubContractorComparisonResult.Total;

            return reportDto;
        }
    }
}
