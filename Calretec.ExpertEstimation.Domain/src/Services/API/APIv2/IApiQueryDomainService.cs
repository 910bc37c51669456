/*
 * Declares the query operations behind the APIv2 request and response models, each taking a
 * request model and returning its matching response model. Five methods take an extra array of
 * project ids, and four of those return models named as aggregates. The remaining methods take
 * only a request model, so any project, scenario or code set selection must travel inside that
 * model. Several single-project methods reuse the request types of the multi-project ones.
 */
using System;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    public interface IApiQueryDomainService
    {
        DirectCostResponseAggregateModel GetDirectCostItems(DirectCostsRequestModel requestModel, Guid[] projectIds);

        ProjectsResponseModel GetProjects(ProjectsRequestModel requestModel, Guid[] projectIds);

        OverheadCostResponseAggregateModel GetOverheadCostItems(OverheadCostsRequestModel requestModel, Guid[] projectIds);

        ResourcesResponseAggregateModel GetResources(ResourcesRequestModel requestModel, Guid[] projectIds);

        SpreadResultsResponseAggregateModel GetSpreadResults(SpreadResultsRequestModel requestModel, Guid[] projectIds);

        /// <summary>
        /// The cash-flow queries take no separate id array, so their scope comes entirely from the
        /// request model.
        /// </summary>
        CashFlowQuantitiesOverTimeResponseModel GetCashFlowScenarioQuantitiesOverTime(CashFlowQuantitiesOverTimeRequestModel requestModel);

        CashFlowResourceUsagePerItemPerDayResponseModel GetProjectCashFlowResourceUsagePerItemPerDay(CashFlowResourceUsagePerItemPerDayRequestModel requestModel);

        CashFlowScenariosResponseModel GetProjectCashFlowScenarios(CashFlowScenariosRequestModel requestModel);

        /// <summary>
        /// GetCodeSetCodes and GetCodeSetCodeResources share CodeSetRequestModel, while listing a
        /// project's code sets uses ProjectRequestModel instead.
        /// </summary>
        CodeSetsResponseModel GetProjectCodeSets(ProjectRequestModel requestModel);
        CodeSetCodesResponseModel GetCodeSetCodes(CodeSetRequestModel requestModel);
        CodeSetItemSummaryResponseModel GetCodeSetCodeItemSummary(CodeSetItemSummaryRequestModel requestModel);
        CodeSetResourcesResponseModel GetCodeSetCodeResources(CodeSetRequestModel requestModel);

        /// <summary>
        /// These single-project counterparts of the multi-project methods reuse
        /// DirectCostsRequestModel, OverheadCostsRequestModel, ResourcesRequestModel and
        /// SpreadResultsRequestModel, but return non-aggregate response models.
        /// </summary>
        DirectCostResponseModel GetProjectDirectCostItems(DirectCostsRequestModel requestModel);

        GlobalDefinesResponseModel GetProjectGlobalDefines(GlobalDefinesRequestModel requestModel);

        OverheadCostResponseModel GetProjectOverheadCostItems(OverheadCostsRequestModel requestModel);

        /// <summary>
        /// The parameter named projectId holds a full ProjectSummaryRequestModel, not a Guid.
        /// </summary>
        ProjectSummaryResponseModel GetProjectSummary(ProjectSummaryRequestModel projectId);

        ResourcesResponseModel GetProjectResources(ResourcesRequestModel requestModel);

        SpreadResultsResponseModel GetProjectSpreadResults(SpreadResultsRequestModel requestModel);
    }
}
