/*
 * Declares one workflow query that takes a RequestBase-wrapped GetWorkflowInfoRequest and returns
 * a GetWorkflowInfoResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IProjectWorkflowDomainService
    {
        GetWorkflowInfoResponse GetWorkflowInfo(RequestBase<GetWorkflowInfoRequest> request);
    }
}
