// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Offers two spread result queries over one request model: one returns results for a project,
    /// and the other returns an aggregate response model.
    /// </summary>
    public interface ISpreadResultsApiQueryDomainService
    {
        SpreadResultsResponseModel GetSpreadResultsForProject(
            SpreadResultsRequestModel requestModel);

        SpreadResultsResponseAggregateModel GetSpreadResults(
            SpreadResultsRequestModel requestModel);
    }
}
