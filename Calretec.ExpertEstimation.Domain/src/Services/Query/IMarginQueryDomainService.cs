/*
 * Fetches project margins as a GetProjectMarginsResponse, given a request-wrapped
 * GetProjectMarginsRequest.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMarginQueryDomainService
    {
        GetProjectMarginsResponse GetProjectMargins(RequestBase<GetProjectMarginsRequest> request);
    }
}
