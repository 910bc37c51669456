// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Offers two resource queries over one request model: one returns resources for a project, and
    /// the other returns an aggregate response model.
    /// </summary>
    public interface IResourcesApiQueryDomainService
    {
        ResourcesResponseModel GetResourcesForProject(
            ResourcesRequestModel requestModel);

        ResourcesResponseAggregateModel GetResources(
            ResourcesRequestModel requestModel);
    }
}
