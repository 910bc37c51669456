/*
 * Declares one resource-flow query that takes a RequestBase-wrapped GetResourceFlowRequest and
 * returns a ResourceFlowResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public interface IResourceFlowAnalysisDomainService
    {
        ResourceFlowResponse GetResourceFlow(RequestBase<GetResourceFlowRequest> request);
    }
}
