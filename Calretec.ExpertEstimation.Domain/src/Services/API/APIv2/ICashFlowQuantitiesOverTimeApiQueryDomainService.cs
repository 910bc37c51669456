// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Query contract that turns one request model into the cash flow quantities-over-time response
    /// for a scenario, in a single synchronous call.
    /// </summary>
    public interface ICashFlowQuantitiesOverTimeApiQueryDomainService
    {
        CashFlowQuantitiesOverTimeResponseModel GetCashFlowQuantitiesOverTimeForScenario(CashFlowQuantitiesOverTimeRequestModel requestModel);
    }
}
