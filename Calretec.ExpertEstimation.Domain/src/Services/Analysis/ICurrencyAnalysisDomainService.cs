/*
 * Declares one currency analysis query that takes a RequestBase-wrapped GetCurrencyAnalysisRequest
 * and returns a GetCurrencyAnalysisResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface ICurrencyAnalysisDomainService
    {
        GetCurrencyAnalysisResponse GetCurrencyAnalysis(RequestBase<GetCurrencyAnalysisRequest> request);
    }
}
