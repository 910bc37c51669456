// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Returns a project's global defines as a response model for one request model, in a single
    /// synchronous call.
    /// </summary>
    public interface IGlobalDefinesApiQueryDomainService
    {
        GlobalDefinesResponseModel GetGlobalDefinesForProject(
            GlobalDefinesRequestModel requestModel);
    }
}
