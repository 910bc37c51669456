/*
 * Attaches Swagger descriptions to the API v2 project and code-set query routes, one entry per
 * route name taken from a privilege type's EndpointName. Each entry is a lambda that receives the
 * route's description, wraps it in SwaggerRouteMetadata and fills in a summary, the 200 response
 * model, a long description with a tag, and the request parameters. The parameters come from
 * CreateRequestParameterMetaData<T>. It first adds a required X-Api-Key query parameter, then one
 * parameter for each public-settable property of T that carries RequestMetadataAttribute. Editing
 * those request model classes therefore changes the documented parameters without any edit here.
 */
using Nancy.Metadata.Modules;
using Calretec.Nancy.Metadata.Swagger.Core;
using Calretec.Nancy.Metadata.Swagger.Fluent;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Security.Api;
using Calretec.Nancy.Metadata.Swagger.Model;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Metadata
{
    /// <summary>
    /// Nancy's default conventions pair a metadata module with a route module by class name, so
    /// renaming this class can detach these descriptions from their routes.
    /// </summary>
    public class ProjectsMetadataModule : MetadataModule<SwaggerRouteMetadata>
    {
        /// <summary>
        /// Entries are keyed by route name, so each EndpointName must equal the name the route was
        /// registered under for its description to be found.
        /// </summary>
        public ProjectsMetadataModule()
        {
            // The description says password-protected projects are excluded, but this text only
            // documents that; nothing here does any filtering. Parameters come from
            // ProjectsRequestModel's attributed, publicly settable properties, and properties
            // without the attribute or without a public setter are not shown.
            Describe[AccessAllProjectsApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i => 
                        i.WithSummary("Requests a list of Projects")
                         .WithResponseModel("200", typeof(ProjectsResponseModel), "Projects Response Model")
                         .WithDescription("Requests a list of Projects that exist on the current server with optional filtering. Projects that are protected by passwords will not be included in this response.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<ProjectsRequestModel>()
                  );
            // The parameters come from ProjectSummaryRequestModel. A Guid or Guid? property there
            // is documented as a "string" in "uuid" format rather than with the schema generator's
            // type.
            Describe[AccessProjectSummaryApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Project Summary information for the specified Project")
                         .WithResponseModel("200", typeof(ProjectSummaryResponseModel), "Project Summary Response Model")
                         .WithDescription("Requests the Project Summary information for the specified project. This includes the estimated and margin values for each component of the project.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<ProjectSummaryRequestModel>()
                 );
            // Filed under the "Projects" tag, like every entry up to the code-set ones, so Swagger
            // UI groups them together.
            Describe[AccessProjectGlobalDefinesApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the the list of Global Defines for the specified Project")
                         .WithResponseModel("200", typeof(GlobalDefinesResponseModel), "Global Defines Response Model")
                         .WithDescription("Requests the list of Global Defines for the specified project. This includes the description, reference and value for each define.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<GlobalDefinesRequestModel>()
                 );
            // The response is typed as DirectCostResponseModel, and only the "200" status is
            // described, as for every entry in this module.
            Describe[AccessProjectDirectCostsApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                       i.WithSummary("Requests the Direct Cost Schedule information for the specified Project")
                        .WithResponseModel("200", typeof(DirectCostResponseModel), "Direct Cost Response Model")
                        .WithDescription("Requests the Direct Cost Schedule information for the specified project. This includes the list of items in the Direct Cost Schedule.", new[] { "Projects" })
                        .CreateRequestParameterMetaData<DirectCostsRequestModel>()
                );
            // Overhead costs mirror the direct-cost entry, with their own request and response
            // models.
            Describe[AccessProjectOverheadCostsApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Overhead Cost Schedule information for the specified Project")
                         .WithResponseModel("200", typeof(OverheadCostResponseModel), "Overhead Cost Response Model")
                         .WithDescription("Requests the Overhead Cost Schedule information for the specified project. This includes the list of items in the Overhead Cost Schedule.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<OverheadCostsRequestModel>()
                 );
            // Each parameter's required flag, description and location come from its
            // RequestMetadataAttribute, so a property marked for the path shows up as a path
            // parameter.
            Describe[AccessProjectResourcesApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Resource information for the specified Project")
                         .WithResponseModel("200", typeof(ResourcesResponseModel), "Resources Response Model")
                         .WithDescription("Requests the Resource information for the specified project. This includes each of the Base and Group Resources and their associated information.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<ResourcesRequestModel>()
                 );
            // The spread-results entry follows the same pattern, with SpreadResultsRequestModel
            // supplying the parameters.
            Describe[AccessProjectSpreadResultsApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Spread Results information for the specified Project")
                         .WithResponseModel("200", typeof(SpreadResultsResponseModel), "Spread Results Response Model")
                         .WithDescription("Requests the Spread Results information for the specified project. This includes the estimated, markup and sell values for each item included in the Spread Results.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<SpreadResultsRequestModel>()
                 );
            // This entry lists the scenarios themselves. The entries that follow describe data
            // within a scenario.
            Describe[AccessProjectCashFlowScenariosApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Cash Flow Scenario information for the specified Project")
                         .WithResponseModel("200", typeof(CashFlowScenariosResponseModel), "Cash Flow Scenarios Response Model")
                         .WithDescription("Requests the Cash Flow Scenario information for the specified project. This includes the properties of each scenario included in the project.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<CashFlowScenariosRequestModel>()
                 );
            // The description says the data comes from the active Cash Flow scenario, unlike the
            // next entry, which takes the scenario as input.
            Describe[AccessProjectCashFlowResourceUsagePerItemPerDayApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Cash Flow Scenario information for the specified Project")
                         .WithResponseModel("200", typeof(CashFlowResourceUsagePerItemPerDayResponseModel), "Cash Flow Resource Usage Per Item Per Day Response Model")
                         .WithDescription("Requests the Cash Flow Resource Usage information for the active Cash Flow scenario for the specified project. This includes the Resource Usage per Resource per Day per Item.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<CashFlowResourceUsagePerItemPerDayRequestModel>()
                 );
            // The description says both a project and a Cash Flow scenario are specified, so
            // CashFlowQuantitiesOverTimeRequestModel is expected to carry attributed properties
            // for each.
            Describe[AccessProjectCashFlowQuantitiesOverTimeApiQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests the Cash Flow Quantities over Time information for the specified Project and Cash Flow Scenario")
                         .WithResponseModel("200", typeof(CashFlowQuantitiesOverTimeResponseModel), "Cash Flow Quantities over Time Response Model")
                         .WithDescription("Requests the Cash Flow Quantities over Time information for the specified project and Cash Flow scenario. This includes the quantities per time period for each schedule item in the project.", new[] { "Projects" })
                         .CreateRequestParameterMetaData<CashFlowQuantitiesOverTimeRequestModel>()
                 );
            // The "Code Set" tag starts a separate group. The request model is the general
            // ProjectRequestModel, because the code sets are looked up per project.
            Describe[AccessProjectCodeSetsQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests all Code Sets for the specified Project")
                         .WithResponseModel("200", typeof(CodeSetsResponseModel), "Code Sets Response Model")
                         .WithDescription("Requests all Code Sets for the specified Project.", new[] { "Code Set" })
                         .CreateRequestParameterMetaData<ProjectRequestModel>()
                 );
            // This entry uses CodeSetRequestModel, which the code-set resources entry below also
            // uses, so the two show identical parameters.
            Describe[AccessProjectCodeSetCodesQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests all Codes for the specified Project Code Set")
                         .WithResponseModel("200", typeof(CodeSetCodesResponseModel), "Code Set Response Model")
                         .WithDescription("Requests all Codes for the specified Project Code Set.", new[] { "Code Set" })
                         .CreateRequestParameterMetaData<CodeSetRequestModel>()
                 );
            // The item summary has its own request model, so it can document parameters beyond
            // those of CodeSetRequestModel.
            Describe[AccessProjectCodeSetCodeItemSummaryQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests Code Item Summary for the specified Project Code Set")
                         .WithResponseModel("200", typeof(CodeSetItemSummaryResponseModel), "Code Set Response Model")
                         .WithDescription("Requests Code Item Summary for the specified Project Code Set.", new[] { "Code Set" })
                         .CreateRequestParameterMetaData<CodeSetItemSummaryRequestModel>()
                 );
            // Because the request model is shared with the codes entry, a new attributed property
            // on CodeSetRequestModel appears on both endpoints.
            Describe[AccessProjectCodeSetCodeResourcesQueryPrivilege.EndpointName] = desc => new SwaggerRouteMetadata(desc).With(i =>
                        i.WithSummary("Requests all Resources for the specified Project Code Set")
                         .WithResponseModel("200", typeof(CodeSetResourcesResponseModel), "Code Set Response Model")
                         .WithDescription("Requests all Resources for the specified Project Code Set.", new[] { "Code Set" })
                         .CreateRequestParameterMetaData<CodeSetRequestModel>()
                 );
        }
    }
}
