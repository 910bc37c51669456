// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Offers two queries over one request model: one returns overhead cost items for a project,
    /// and the other returns a separate aggregate response model.
    /// </summary>
    public interface IOverheadCostsApiQueryDomainService
    {
        OverheadCostResponseModel GetOverheadCostItemsForProject(
            OverheadCostsRequestModel requestModel);

        OverheadCostResponseAggregateModel GetOverheadCostItems(
            OverheadCostsRequestModel requestModel);
    }
}
