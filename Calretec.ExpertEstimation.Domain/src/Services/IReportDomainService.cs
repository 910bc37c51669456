/*
 * Declares report building for estimates, summaries, submission schedules, resources, code
 * allocations, code sets, spread results, unit analysis and project analysis. Fifteen methods take
 * a RequestBase-wrapped request and return a matching response. The last three take raw parameters
 * and return report DTOs directly.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProjectAggregate = Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IReportDomainService
    {
        GetDirectCostEstimateReportResponse GetDirectCostEstimateReport(RequestBase<GetDirectCostEstimateReportRequest> request);

        GetOverheadCostEstimateReportResponse GetOverheadCostEstimateReport(RequestBase<GetOverheadCostEstimateReportRequest> request);

        GetDirectCostSummaryReportResponse GetDirectCostSummaryReport(RequestBase<GetDirectCostSummaryReportRequest> request);

        GetOverheadCostSummaryReportResponse GetOverheadCostSummaryReport(RequestBase<GetOverheadCostSummaryReportRequest> request);

        GetSubmissionScheduleReportResponse GetSubmissionScheduleReport(RequestBase<GetSubmissionScheduleReportRequest> request);

        GetProjectSummaryReportResponse GetProjectSummaryReport(RequestBase<GetProjectSummaryReportRequest> request);

        GetProjectResourcesReportResponse GetProjectResourcesReport(RequestBase<GetProjectResourcesReportRequest> request);

        GetProjectGroupResourcesReportResponse GetProjectGroupResourcesReport(RequestBase<GetProjectGroupResourcesReportRequest> request);

        /// <summary>
        /// The request and response types here are named for group resource code allocations.
        /// </summary>
        GetGroupResourceCodeAllocationsReportResponse GetCodeAllocationGroupResourcesReport(RequestBase<GetGroupResourceCodeAllocationReportRequest> request);

        GetCodeSetReportResponse GetCodeSetReport(RequestBase<GetCodeSetReportRequest> request);

        GetSpecificCodeSetReportResponse GetSpecificCodeSetReport(RequestBase<GetSpecificCodeSetReportRequest> request);

        /// <summary>
        /// A second GetCodeSetItemSummaryReport overload below takes raw arguments and returns a
        /// CodeSetItemSummaryReportDto instead of a response.
        /// </summary>
        GetCodeSetItemSummaryReportResponse GetCodeSetItemSummaryReport(RequestBase<GetCodeSetItemSummaryReportRequest> request);

        GetSpreadResultsReportResponse GetSpreadResultsReport(RequestBase<GetSpreadResultsReportRequest> request);

        GetItemResourceUnitAnalysisReportResponse GetItemResourceUnitAnalysisReport(RequestBase<GetItemResourceUnitAnalysisReportRequest> request);

        /// <summary>
        /// The method name ends in Dto, but it returns a GetProjectAnalysisReportResponse like its
        /// neighbours.
        /// </summary>
        GetProjectAnalysisReportResponse GetProjectAnalysisReportDto(RequestBase<GetProjectAnalysisReportRequest> request);

        /// <summary>
        /// Works from a project id, a code set id and formatting settings. It shares the
        /// defaultToFirstCodeSetIfNotFound flag with GetCodeSetResourcesReportDto.
        /// </summary>
        CodeSetItemSummaryReportDto GetCodeSetItemSummaryReport(Guid projectId, Guid codeSetId, int maxGroupResourceUsageAccumulationLevel, FormattingDto formattingSettings, bool defaultToFirstCodeSetIfNotFound);

        /// <summary>
        /// Chooses the code set through a Predicate&lt;ICodeSet&gt; rather than an id, so the
        /// caller decides which code set qualifies.
        /// </summary>
        CodeSetReportDto GetCodeSet(Guid projectId, Predicate<ICodeSet> isSuitable);

        CodeSetResourcesReportDto GetCodeSetResourcesReportDto(Guid projectId, Guid codeSetId, bool defaultToFirstCodeSetIfNotFound);
    }
}
