/*
 * Serves four read-only aggregate queries over HTTP: direct costs, overhead costs, resources and
 * spread results. Each route gives the base module's ProcessRoute a handler that receives an array
 * of accessible project ids, binds its own request model from the incoming request, and passes
 * both to the query domain service, whose aggregate model becomes the route's result.
 */
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.Services.API.APIv2;
using Calretec.ExpertEstimation.Security.Api;
using Calretec.ExpertEstimation.Server.WebSites.Services;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Data
{
    public class AggregateModule : APIv2Module
    {
        /// <summary>
        /// Both services go to the base module, which holds the query service that every handler
        /// below calls.
        /// </summary>
        public AggregateModule(
            IApiAuthenticationService apiAuthenticationService,
            IApiQueryDomainService apiQueryDomainService)
            : base(apiAuthenticationService, apiQueryDomainService)
        {
        }

        public override void ConfigureRoutes()
        {
            // Each privilege's EndpointName is used as the Nancy route name, and the second
            // argument is the path.
            Get[AccessAllDirectCostsApiQueryPrivilege.EndpointName, "directcosts"]
                = ProcessRoute<DirectCostResponseAggregateModel>(DirectCost);

            Get[AccessAllOverheadCostsApiQueryPrivilege.EndpointName, "overheadcosts"]
                = ProcessRoute<OverheadCostResponseAggregateModel>(OverheadCosts);

            Get[AccessAllResourcesApiQueryPrivilege.EndpointName, "resources"]
                = ProcessRoute<ResourcesResponseAggregateModel>(Resources);

            Get[AccessAllSpreadResultsApiQueryPrivilege.EndpointName, "spreadresults"]
                = ProcessRoute<SpreadResultsResponseAggregateModel>(SpreadResults);
        }

        private DirectCostResponseAggregateModel DirectCost(System.Guid[] accessibleProjects)
        {
            // Nancy's Bind fills the request model from request data such as the query string.
            var command = this.Bind<DirectCostsRequestModel>();

            return _apiQueryDomainService.GetDirectCostItems(command, accessibleProjects);
        }

        private OverheadCostResponseAggregateModel OverheadCosts(System.Guid[] accessibleProjects)
        {
            var command = this.Bind<OverheadCostsRequestModel>();

            return _apiQueryDomainService.GetOverheadCostItems(command, accessibleProjects);
        }

        private ResourcesResponseAggregateModel Resources(System.Guid[] accessibleProjects)
        {
            var command = this.Bind<ResourcesRequestModel>();

            return _apiQueryDomainService.GetResources(command, accessibleProjects);
        }

        private SpreadResultsResponseAggregateModel SpreadResults(System.Guid[] accessibleProjects)
        {
            var command = this.Bind<SpreadResultsRequestModel>();

            // The project ids are not filtered here and are passed on to the service as given.
            return _apiQueryDomainService.GetSpreadResults(command, accessibleProjects);
        }
    }
}
