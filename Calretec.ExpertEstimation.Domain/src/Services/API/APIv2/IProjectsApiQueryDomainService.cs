// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Returns projects as a ProjectsResponseModel for the given request model, in one synchronous
    /// call.
    /// </summary>
    public interface IProjectsApiQueryDomainService
    {
        ProjectsResponseModel GetProjects(ProjectsRequestModel requestModel);
    }
}
