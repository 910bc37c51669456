/*
 * Maps the APIv2 project query routes: one route lists all projects, and the rest each read one
 * part of a single project, of a cash-flow scenario in it, or of a code set in it. Each call pairs
 * a privilege's endpoint name and a path template under projects with an IApiQueryDomainService
 * method, and gives the request and response model types as type arguments.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Security.Api;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Data
{
    partial class ProjectsModule
    {
        /// <summary>
        /// Each route is named with its privilege's EndpointName, the same name the metadata module
        /// describes it under and the one the per-endpoint access check looks up. The project, scenario
        /// and code set ids come from the path; the filters from the query string.
        /// </summary>
        public override void ConfigureRoutes()
        {
            // The only route built with ProcessRoute and a method of this module rather than a
            // domain service call; it has no request model type and no path ids.
            Get[AccessAllProjectsApiQueryPrivilege.EndpointName, "projects"]
                = ProcessRoute<ProjectsResponseModel>(Projects);

            // From here on, each ConfigureRoute call names the request model type first and the
            // response model type second.
            ConfigureRoute<ProjectSummaryRequestModel, ProjectSummaryResponseModel>(
                AccessProjectSummaryApiQueryPrivilege.EndpointName, "projects/{ProjectId}/summary", _apiQueryDomainService.GetProjectSummary);

            // Every per-project route puts {ProjectId} right after projects, so they all share one
            // path prefix.
            ConfigureRoute<GlobalDefinesRequestModel, GlobalDefinesResponseModel>(
                AccessProjectGlobalDefinesApiQueryPrivilege.EndpointName, "projects/{ProjectId}/globaldefines", _apiQueryDomainService.GetProjectGlobalDefines);

            ConfigureRoute<DirectCostsRequestModel, DirectCostResponseModel>(
                AccessProjectDirectCostsApiQueryPrivilege.EndpointName, "projects/{ProjectId}/directcosts", _apiQueryDomainService.GetProjectDirectCostItems);

            ConfigureRoute<OverheadCostsRequestModel, OverheadCostResponseModel>(
                AccessProjectOverheadCostsApiQueryPrivilege.EndpointName, "projects/{ProjectId}/overheadcosts", _apiQueryDomainService.GetProjectOverheadCostItems);

            ConfigureRoute<ResourcesRequestModel, ResourcesResponseModel>(
                AccessProjectResourcesApiQueryPrivilege.EndpointName, "projects/{ProjectId}/resources", _apiQueryDomainService.GetProjectResources);

            ConfigureRoute<SpreadResultsRequestModel, SpreadResultsResponseModel>(
                AccessProjectSpreadResultsApiQueryPrivilege.EndpointName, "projects/{ProjectId}/spreadresults", _apiQueryDomainService.GetProjectSpreadResults);

            ConfigureRoute<CashFlowScenariosRequestModel, CashFlowScenariosResponseModel>(
                AccessProjectCashFlowScenariosApiQueryPrivilege.EndpointName, "projects/{ProjectId}/cashflowscenarios", _apiQueryDomainService.GetProjectCashFlowScenarios);

            ConfigureRoute<CashFlowResourceUsagePerItemPerDayRequestModel, CashFlowResourceUsagePerItemPerDayResponseModel>(
                AccessProjectCashFlowResourceUsagePerItemPerDayApiQueryPrivilege.EndpointName, "projects/{ProjectId}/cashflowresourceusageperitemperday", _apiQueryDomainService.GetProjectCashFlowResourceUsagePerItemPerDay);

            // The only route with two path ids: the scenario sits under its project, beside the
            // cashflowscenarios listing route above it.
            ConfigureRoute<CashFlowQuantitiesOverTimeRequestModel, CashFlowQuantitiesOverTimeResponseModel>(
                AccessProjectCashFlowQuantitiesOverTimeApiQueryPrivilege.EndpointName, "projects/{ProjectId}/cashflowscenarios/{ScenarioId}/quantitiesovertime", _apiQueryDomainService.GetCashFlowScenarioQuantitiesOverTime);

            // Lists code sets with the general ProjectRequestModel rather than a request type of
            // its own.
            ConfigureRoute<ProjectRequestModel, CodeSetsResponseModel>(
                AccessProjectCodeSetsQueryPrivilege.EndpointName, "projects/{ProjectId}/codesets", _apiQueryDomainService.GetProjectCodeSets);

            // Shares CodeSetRequestModel with the code set resources route below; the item summary
            // route between them has its own request type.
            ConfigureRoute<CodeSetRequestModel, CodeSetCodesResponseModel>(
                AccessProjectCodeSetCodesQueryPrivilege.EndpointName, "projects/{ProjectId}/codesets/{CodeSetId}/codes", _apiQueryDomainService.GetCodeSetCodes);

            ConfigureRoute<CodeSetItemSummaryRequestModel, CodeSetItemSummaryResponseModel>(
                AccessProjectCodeSetCodeItemSummaryQueryPrivilege.EndpointName, "projects/{ProjectId}/codesets/{CodeSetId}/itemsummary", _apiQueryDomainService.GetCodeSetCodeItemSummary);

            // Same path prefix and request type as the codes route; only the privilege, the last
            // segment and the service call differ.
            ConfigureRoute<CodeSetRequestModel, CodeSetResourcesResponseModel>(
                AccessProjectCodeSetCodeResourcesQueryPrivilege.EndpointName, "projects/{ProjectId}/codesets/{CodeSetId}/resources", _apiQueryDomainService.GetCodeSetCodeResources);
        }
    }
}
