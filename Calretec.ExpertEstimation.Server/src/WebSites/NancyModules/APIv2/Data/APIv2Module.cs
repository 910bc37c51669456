using Nancy;
using Nancy.Extensions;
using Calretec.ExpertEstimation.APIv2Models.Extensions;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.API.APIv2;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Services;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Data
{
    /// <summary>
    /// The APIv2Module adds common functionality to all the sub-modules for the API it was constructed to provide. 
    /// </summary>
    public abstract partial class APIv2Module : NancyModule
    {
        private readonly IApiAuthenticationService _apiAuthenticationService;

        /// <summary>
        /// Construct an APIv2Module
        /// </summary>
        /// <param name="apiAuthenticationService">The APIAuthenticationService providing authentication for the API</param>
        /// <param name="apiQueryDomainService">The API's query domain service</param>
        protected APIv2Module(IApiAuthenticationService apiAuthenticationService, IApiQueryDomainService apiQueryDomainService) : base("apiv2")
        {
            // ConfigureRoutes is called from this base constructor, before any derived constructor
            // body runs. Fields that a derived class sets in its own constructor are therefore
            // still unassigned while routes are built. Only these two base fields are ready at
            // that point.
            _apiAuthenticationService = apiAuthenticationService;
            _apiQueryDomainService = apiQueryDomainService;

            // The API switch is read once, when the module is constructed. When it is off, the
            // module registers no routes at all, so every apiv2 path is unmatched rather than
            // refused.
            if (ServerConfigurationHelper.ApiEnabled)
            {
                ConfigureRoutes();
            }
        }

        /// <summary>
        /// Get the API routes for the module
        /// </summary>
        public abstract void ConfigureRoutes();
        
        /// <summary>
        /// Processes routes that return a ResponseModelBase object, ready to be 
        /// inspected and serialised to the client. Route exceptions are handled
        /// internally, so that exceptions do not (or should not) propagate to the
        /// web server that hosts the API.
        /// </summary>
        /// <typeparam name="T">The type of response model retrieved/built by the internal route function</typeparam>
        /// <param name="apiRequest">The function to run on the server, returning a response model, T</param>
        /// <returns>A function that returns a serialised T, ready to go to the client</returns>
        protected Func<dynamic, dynamic> ProcessRoute<T>(Func<Guid[], T> apiRequest) where T : ResponseModelBase, new()
        {
            // This logs once, when the route delegate is built during ConfigureRoutes, not on each
            // request.
            Log.Verbose("Request to {apiModuleName} received", this.GetType().Name);

            return _ =>
            {
                try
                {
                    // The authentication pipeline puts the AuthContext into Context.Items before
                    // the route runs. Without it, the request gets a 403 and the route body never
                    // runs.
                    if (!TryGetAuthContext(out AuthContext authContext))
                    {
                        Log.Warning("[ProcessRoute][Access Denied] - Invalid Authentication Context");
                        return GetForbiddenResponse<T>("Access denied.");
                    }

                    // The privilege checked comes from the resolved route's name, so each endpoint
                    // is gated by its own privilege for the caller's group.
                    IDictionary<Guid, IProjectAccessMetadata> accessibleProjects = GetAccessibleProjectsForEndpoint(authContext.GroupId);

                    // A group that can reach no project gets a 403 instead of an empty successful
                    // result.
                    if (accessibleProjects.Count == 0)
                    {
                        return GetForbiddenResponse<T>("Access denied.");
                    }

                    // The route only sees the project ids; the access metadata stays here. Results
                    // must be limited to these ids for the per-endpoint filtering to hold.
                    T content = apiRequest.Invoke(accessibleProjects.Keys.ToArray());

                    return this.GetResponseAsRequestedContentType(content.PopulateSuccessfulResponse());
                }
                catch (Exception ex)
                {
                    // Any exception from auth lookup, privilege lookup or the route becomes a 500
                    // response in the requested format, so it never reaches the host.
                    return GetExceptionResponse<T>(ex, "ProcessRoute");
                }
            };
        }

        /// <summary>
        /// Gets the bound response type by the APIv2 authentication pipeline, if one exists
        /// </summary>
        /// <param name="authContext">The bound AuthContext, when the method returns; null, if no AuthContext exists</param>
        /// <returns>true, if an AuthContext exists, otherwise false</returns>
        protected bool TryGetAuthContext(out AuthContext authContext)
        {
            authContext = null;

            // A missing entry, or an entry of another type, both leave authContext null and count
            // as not authenticated.
            if (Context.Items.TryGetValue("AuthContext", out var authContextValue))
            {
                authContext = authContextValue as AuthContext;
            }

            return authContext != null ;
        }

        /// <summary>
        /// Get the projects accessible to a user, for the endpoint that they're trying to reach
        /// </summary>
        /// <param name="groupId">The Guid of the workgroup that the user belongs to</param>
        /// <returns>A dictionary of Guid, ProjectAccessMetadata pairs indicating the accessible projects their type</returns>
        protected IDictionary<Guid, IProjectAccessMetadata> GetAccessibleProjectsForEndpoint(Guid groupId)
        {
            // The route's Name must match a registered API privilege name; the lookup for a route
            // is keyed only on this string.
            var routeName = Context.ResolvedRoute.Description.Name;
            var apiPrivilege = _apiAuthenticationService.ApiPrivileges.GetId(routeName);

            return _apiAuthenticationService.GetAccessibleProjects(groupId, apiPrivilege);
        }

        /// <summary>
        /// Constructs a JSON formatted error response in the event that an unhandled exception occurs during the execution of a route
        /// </summary>
        /// <param name="ex">The exception that was thrown by the route execution process</param>
        /// <param name="callingMethodName">The name of the method that generated the response, helpful in tracking down the source of the exception</param>
        /// <returns>A Nancy Response object containing the exception message describing the error that occurred</returns>
        protected Response GetExceptionResponse<TResponseModel>(Exception ex, [CallerMemberName] string callingMethodName = "") where TResponseModel : ResponseModelBase, new()
        {
            Log.Error(ex, "Exception encountered while accessing route {apiModuleName} from method {callingMethodName}", this.GetType().Name, callingMethodName);

            // Error responses carry the exception message with an empty reason.
            const string reason = "";
            var errorResponse = Calretec.ExpertEstimation.APIv2Models.Extensions.ResponseExtensions.CreateErrorResponse<TResponseModel>(ex.Message, reason, System.Net.HttpStatusCode.InternalServerError);

            return this.GetResponseAsRequestedContentType(errorResponse);
        }

        /// <summary>
        /// Get the forbidden response in the requested response's content type
        /// </summary>
        /// <typeparam name="TResponseModel">The response type expected by the route</typeparam>
        /// <param name="reason">The reason that the response has been forbidden</param>
        /// <returns>A 403 response in the correct format, as requested by the client</returns>
        protected Response GetForbiddenResponse<TResponseModel>(string reason = "Access denied.") where TResponseModel : ResponseModelBase, new()
        {
            var content = CreateForbiddenResponse<TResponseModel>(reason);

            return this.GetResponseAsRequestedContentType(content);
        }

        /// <summary>
        /// Creates a Forbidden response, that can be inserted into a response model for the app to invoke
        /// </summary>
        /// <typeparam name="TResponseModel">The response type expected by the route</typeparam>
        /// <param name="reason">The reason that the response has been forbidden</param>
        /// <returns>A TResponseModel inserted with details describing the fact that the response was forbidden</returns>
        protected static TResponseModel CreateForbiddenResponse<TResponseModel>(string reason) where TResponseModel : ResponseModelBase, new()
        {
            return Calretec.ExpertEstimation.APIv2Models.Extensions.ResponseExtensions.CreateErrorResponse<TResponseModel>(reason, string.Empty, System.Net.HttpStatusCode.Forbidden);
        }
    }
}
