/*
 * Declares one project summary analysis query that takes a RequestBase-wrapped
 * GetProjectSummaryAnalysisRequest and returns a ProjectSummaryAnalysisResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface IProjectSummaryAnalysisDomainService
    {
        ProjectSummaryAnalysisResponse GetProjectSummaryResult(RequestBase<GetProjectSummaryAnalysisRequest> request);
    }
}
