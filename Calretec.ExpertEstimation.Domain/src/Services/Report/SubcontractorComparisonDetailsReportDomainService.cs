/*
 * Builds the subcontractor comparison details report for one project. The public method loads the
 * project messages, the project, its comparisons and their calculation results, indexes the
 * results by id and passes them to CreateComparisonDtos. That method calls CreateSubcontractorDtos
 * once per comparison, giving it that comparison's per-subcontractor results indexed by id. A
 * comparison's status is copied from the row of its selected subcontractor. Missing results never
 * throw here: they leave some numeric fields at zero and the others null.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public sealed class SubcontractorComparisonDetailsReportDomainService : DomainService, ISubcontractorComparisonDetailsReportDomainService
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectRepository _projectRepository;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;

        public SubcontractorComparisonDetailsReportDomainService(
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectRepository projectRepository,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository)
        {
            this._projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            this._projectRepository = projectRepository;
            this._subcontractorComparisonRepository = subcontractorComparisonRepository;
            this._subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
        }

        /// <summary>
        /// Assembles the report from four reads keyed by the same projectId, then wraps the report
        /// DTO in a response. Only the project's TenderNumber and the messages list come from
        /// outside the comparison data.
        /// </summary>
        public GetSubcontractorComparisonDetailsReportResponse GetSubcontractorComparisonDetailsReport(
            Guid projectId,
            GetSubcontractorComparisonDetailsReportRequest request)
        {
            var projectMessageDtos = this._projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;

            var project = this._projectRepository.GetForRead(projectId, false);

            var subcontractorComparisons = this._subcontractorComparisonRepository.GetForRead(projectId, false);
            var subcontractorCalculationResults = this._subcontractorComparisonCalculationResultsRepository.GetForRead(projectId, false);

            var comparisons = subcontractorComparisons.Comparisons;
            // Result sets are keyed by their Id, and that key is later looked up with
            // comparison.Id. So each comparison finds the result set that shares its id, or none.
            var comparisonResultsById = subcontractorCalculationResults.Results.ToDictionaryWithCapacity(k => k.Id);

            var comparisonDtos = this.CreateComparisonDtos(comparisons, comparisonResultsById);

            var reportDto = new SubcontractorComparisonDetailsReportDto(projectMessageDtos, project.TenderNumber)
            {
                Comparisons = comparisonDtos
            };

            var response = new GetSubcontractorComparisonDetailsReportResponse
            {
                ReportDto = reportDto
            };
            return response;
        }

        private SubcontractorComparisonDetailsReportComparisonDto[] CreateComparisonDtos(
            IReadOnlyCollection<ISubcontractorComparison> comparisons,
            IDictionary<Guid, ISubcontractorComparisonCalculationResult> comparisonResultsById)
        {
            // A null or empty comparison list gives an empty array rather than null, so the
            // report's Comparisons is never null.
            if (comparisons.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorComparisonDetailsReportComparisonDto>();
            }
            var comparisonDtos = new List<SubcontractorComparisonDetailsReportComparisonDto>(comparisons.Count);
            foreach (var comparison in comparisons)
            {
                // A comparison without a calculated result set yields null here instead of
                // throwing.
                var comparisonResult = comparisonResultsById.GetValueOrDefault(comparison.Id);

                // Either a missing result set or a null Results collection produces a null
                // dictionary. CreateSubcontractorDtos accepts that and treats every subcontractor
                // as having no result.
                var results = comparisonResult?.Results?.ToDictionaryWithCapacity(k => k.Id);
                var subcontractorResultsById = results;
                var subcontractorDtos = this.CreateSubcontractorDtos(
                    comparison.Subcontractors,
                    subcontractorResultsById,
                    comparison.SelectedSubcontractorId);

                // At most one row can be selected, since only the row whose id equals the selected
                // result's id is flagged. If no row is flagged, the comparison's Status falls back
                // to an empty string.
                var subcontractorDto = subcontractorDtos.FirstOrDefault(item => item.IsSelected);

                var comparisonDto = new SubcontractorComparisonDetailsReportComparisonDto()
                {
                    Id = comparison.Id,
                    Name = comparison.Name,
                    Description = comparison.Description,
                    Status = subcontractorDto?.Status ?? string.Empty,
                    Subcontractors = subcontractorDtos
                };

                comparisonDtos.Add(comparisonDto);
            }
            return comparisonDtos.ToArray();
        }

        private SubcontractorComparisonDetailsReportSubcontractorDto[] CreateSubcontractorDtos(
            IReadOnlyCollection<ISubcontractor> subcontractors,
            Dictionary<Guid, ISubcontractorCalculationResult> subcontractorResultsById,
            Guid selectedSubcontractorId)
        {
            // As with comparisons, null or empty input yields an empty array, so the caller's
            // FirstOrDefault sees no selected row.
            if (subcontractors.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorComparisonDetailsReportSubcontractorDto>();
            }
            // The selection only counts if the selected subcontractor has a calculation result.
            // For example, with selectedSubcontractorId = A and results containing A, row A gets
            // IsSelected = true. If the results lack A, every row gets false, even the row whose
            // id is A.
            var selectedSubcontractorResult = subcontractorResultsById?.GetValueOrDefault(selectedSubcontractorId);

            var dtos = new List<SubcontractorComparisonDetailsReportSubcontractorDto>(subcontractors.Count);
            foreach (var subcontractor in subcontractors)
            {
                var subcontractorResult = subcontractorResultsById?.GetValueOrDefault(subcontractor.Id);

                var isSelectedSubcontractor = false;
                // When selectedSubcontractorResult is null, whether from a null dictionary or a
                // missing entry, isSelectedSubcontractor stays false for every row.
                if (selectedSubcontractorResult != null)
                {
                    isSelectedSubcontractor = subcontractor.Id == selectedSubcontractorResult.Id;
                }

                // Without a result, Rank, Total and PercentDifference default to zero, while
                // QuotedTotal, SelfPerformingTotal and IndependentCostEstimateTotal stay null.
                // Status is built by the shared CreateStatus helper from the self-performing flag
                // and the result, which may be null. Name, Notes, Factor and IsExcluded come
                // straight from the subcontractor, whatever the results hold.
                var dto = new SubcontractorComparisonDetailsReportSubcontractorDto()
                {
                    Id = subcontractor.Id,
                    Name = subcontractor.Name,
                    Notes = subcontractor.Notes,
                    IsSelected = isSelectedSubcontractor,
                    Rank = subcontractorResult?.Rank ?? 0,
                    Status = SubcontractorComparisonsReportsDomainService.CreateStatus(subcontractor.IsSelfPerformingSubcontractor, subcontractorResult),
                    QuotedTotal = subcontractorResult?.QuotedTotalFactored,
                    SelfPerformingTotal = subcontractorResult?.SelfPerformingTotal,
                    IndependentCostEstimateTotal = subcontractorResult?.IndependentCostEstimateAllocatedTotal,
                    Total = subcontractorResult?.Total ?? decimal.Zero,
                    PercentDifference = subcontractorResult?.PercentageDifference ?? 0,
                    Factor = subcontractor.Factor,
                    IsExcluded = subcontractor.IsExcluded,
                };

                dtos.Add(dto);
            }
            // Rows keep the order of the subcontractors collection, since each one is appended in
            // turn.
            return dtos.ToArray();
        }
    }
}
