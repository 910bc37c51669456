// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Offers two queries over the same request model: one returns direct cost items for a project,
    /// and the other returns an aggregate response model.
    /// </summary>
    public interface IDirectCostsApiQueryDomainService
    {
        DirectCostResponseModel GetDirectCostItemsForProject(
            DirectCostsRequestModel requestModel);

        DirectCostResponseAggregateModel GetDirectCostItems(
            DirectCostsRequestModel requestModel);
    }
}
