// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Answers one request model with a project's cash flow resource usage per item per day, in a
    /// single synchronous call.
    /// </summary>
    public interface ICashFlowResourceUsageApiQueryDomainService
    {
        CashFlowResourceUsagePerItemPerDayResponseModel GetCashFlowResourceUsagePerItemPerDayForProject(
            CashFlowResourceUsagePerItemPerDayRequestModel requestModel);
    }
}
