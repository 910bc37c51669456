/*
 * Contract for returning a project's cash flow scenarios as a response model built from one
 * request model, synchronously.
 */
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
    using Calretec.ExpertEstimation.Domain.Entities;

    public interface ICashFlowScenariosApiQueryDomainService
    {
        CashFlowScenariosResponseModel GetCashFlowScenariosForProject(CashFlowScenariosRequestModel requestModel);
    }
}
