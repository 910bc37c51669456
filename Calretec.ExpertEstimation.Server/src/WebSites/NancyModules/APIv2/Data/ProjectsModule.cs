/*
 * Serves project-scoped GET routes in a Nancy module and lets each handler run only after
 * authentication and per-project access checks pass. ConfigureRoute registers a route whose
 * handler is wrapped by ProcessRouteForProject. That wrapper resolves the auth context, reads the
 * ProjectId route parameter and looks the project up among those the caller's group can reach. It
 * refuses password-protected projects that lack read-only access, and it refuses archived ones. It
 * marks the handler's result as successful and returns it in the requested content type, and
 * exceptions become exception responses.
 */
using System;
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.API.APIv2;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.WebSites.Services;
using Serilog;
using Calretec.ExpertEstimation.APIv2Models.Extensions;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Data
{
    public partial class ProjectsModule : APIv2Module
    {
        public ProjectsModule(IApiAuthenticationService apiAuthenticationService, IApiQueryDomainService apiQueryDomainService)
            : base(apiAuthenticationService, apiQueryDomainService) { }

        /// <summary>
        /// Binds the query-string or body model and passes it with the given ids straight to the
        /// query service, with no project access check.
        /// </summary>
        private ProjectsResponseModel Projects(Guid[] projectIds)
        {
            var request = this.Bind<ProjectsRequestModel>();
            Log.Verbose("[PM] API CALL - apiv2/projects");

            return this._apiQueryDomainService.GetProjects(request, projectIds);
        }

        private void ConfigureRoute<TRequest, TResponse>(string endpoint, string route, Func<TRequest, TResponse> handler)
            where TRequest : IRequestModel where TResponse : EntityResponseModel, new()
        {
            // Binding happens inside the deferred lambda, so the request model is only read after
            // the access checks have passed.
            base.Get[endpoint, route] = this.ProcessRouteForProject<TResponse>(() =>
            {
                var modelRequest = this.Bind<TRequest>();

                Log.Verbose("[PM] [API] - apiv2/projects/{ProjectId}/{@Endpoint} | {@Route} | {@Request}", endpoint, route, modelRequest);

                return handler(modelRequest);
            });
        }

        private Func<dynamic, dynamic> ProcessRouteForProject<TResponse>(Func<TResponse> apiRequest) where TResponse : EntityResponseModel, new()
        {
            // This runs once when the route is registered, not on each request.
            Log.Verbose("Request to {apiModuleName} received", GetType().Name);

            return _ =>
            {
                // ProcessRouteForProject: Access Control Enforcement
                try
                {
                    if (!TryGetAuthContext(out var authCtx))
                    {
                        Log.Warning("[ProcessRouteForProject][Access Denied] - Invalid Authentication Context");

                        return GetForbiddenResponse<TResponse>("Access denied.");
                    }

                    var ProjectId = TryGetGuidFromContext(Context, "ProjectId");

                    if (!ProjectId.HasValue)
                    {
                        Log.Warning("[ProcessRouteForProject] - Invalid Project Id");

                        return GetForbiddenResponse<TResponse>("Invalid Project Id.");
                    }

                    // The project id must be a key in the group's accessible-project map; a
                    // missing key means no access.
                    bool hasAccess = GetAccessibleProjectsForEndpoint(authCtx.GroupId)
                        .TryGetValue(ProjectId.Value, out IProjectAccessMetadata projectAccessMetadata);

                    if (!hasAccess)
                    {
                        return GetForbiddenResponse<TResponse>("Access denied.");
                    }

                    // A password-protected project is served only when read-only access is allowed
                    // for it.
                    if (projectAccessMetadata.HasPassword && !projectAccessMetadata.AllowReadOnlyAccess)
                    {
                        return GetForbiddenResponse<TResponse>($"Project {((IHaveAName)projectAccessMetadata).Name} is password protected.");
                    }

                    if (projectAccessMetadata.IsArchived)
                    {
                        return GetForbiddenResponse<TResponse>($"Project {((IHaveAName)projectAccessMetadata).Name} is archived. Open manually and try again.");
                    }
                }
                catch (Exception ex) { return GetExceptionResponse<TResponse>(ex, nameof(ProcessRouteForProject)); }

                // The handler is only reached after every check above falls through without
                // returning.
                try
                {
                    var response = apiRequest();

                    return this.GetResponseAsRequestedContentType(response.PopulateSuccessfulResponse());
                }
                catch (Exception ex) { return GetExceptionResponse<TResponse>(ex, nameof(ProcessRouteForProject)); }
            };
        }

        /// <summary>
        /// Gives null when the parameter is absent or is not a valid Guid, for example "abc", which
        /// the caller turns into an "Invalid Project Id." response.
        /// </summary>
        private static Guid? TryGetGuidFromContext(NancyContext ctx, string parameterName)
        {
            if (ctx.Parameters.ContainsKey(parameterName))
            {
                if (Guid.TryParse((string)ctx.Parameters[parameterName], out Guid extractedGuid))
                {
                    return extractedGuid;
                }
            }

            return null;
        }
    }
}
