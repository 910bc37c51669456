/*
 * Declares one global-define analysis query that takes a RequestBase-wrapped
 * GetGlobalDefinesAnalysisRequest and returns a GlobalDefineAnalysisResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface IGlobalDefineAnalysisDomainService
    {
        GlobalDefineAnalysisResponse GetGlobalDefineAnalysisResults(RequestBase<GetGlobalDefinesAnalysisRequest> request);
    }
}
