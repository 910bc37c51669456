/*
 * Declares one cost-flow query that takes a RequestBase-wrapped CostFlowRequest and returns a
 * CostFlowResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface ICostFlowAnalysisDomainService
    {
        CostFlowResponse GetCostFlow(RequestBase<CostFlowRequest> request);
    }
}
