/*
 * Returns a project's estimated costs as a GetEstimatedCostsResponse, given a request-wrapped
 * GetEstimatedCostsRequest.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IEstimatedCostsQueryDomainService
    {
       GetEstimatedCostsResponse GetProjectCosts(RequestBase<GetEstimatedCostsRequest> request);
    }
}
