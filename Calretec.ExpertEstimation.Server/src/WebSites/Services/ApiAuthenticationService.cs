/*
 * Authenticates API requests by key and resolves which projects a group may reach. Authenticate
 * reads the key from the X-Api-Key header or query string, and BuildApiKeyAuth turns it into an
 * AuthContext holding the key's group id, provided key validation is on and the key maps to a
 * group. Each failure returns null with a 401 JSON response in the out parameter.
 * GetAccessibleProjects uses the same security query service and ignores the group when server
 * security is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Security;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Nancy;
using Nancy.Bootstrapper;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebSites.Services
{
    public partial class ApiAuthenticationService : IApiAuthenticationService
    {
        private readonly ISecurityConfigurationQueryDomainService _securityService;

        public ApiAuthenticationService(
            ISecurityConfigurationQueryDomainService securityService,
            ApiPrivileges apiPrivileges)
        {
            _securityService = securityService;
            ApiPrivileges = apiPrivileges;
        }

        /// <summary>
        /// Callers must check the out parameter: a null result comes with a 401 response, and a
        /// returned context with a null one.
        /// </summary>
        public AuthContext Authenticate(NancyContext context, out Response unauthorizedResponse)
        {
            unauthorizedResponse = null;

            try
            {
                var apiKey = ExtractApiKey(context);

                // A whitespace-only key counts as absent and gets the same generic denial as a
                // missing one.
                if (!string.IsNullOrWhiteSpace(apiKey))
                {
                    return BuildApiKeyAuth(apiKey, out unauthorizedResponse);
                }

                Log.Warning("[Access Denied] - No API Key set.");

                unauthorizedResponse = BuildUnauthorized("Access denied.");
                return null;
            }
            catch (Exception ex)
            {
                // The client sees only this generic message; the exception itself goes to the log.
                const string erwWarningMessage = "Unexpected server error during authentication.";
                Log.Error(ex, erwWarningMessage);

                unauthorizedResponse = BuildUnauthorized(erwWarningMessage);
                return null;
            }
        }

        public IDictionary<Guid, IProjectAccessMetadata> GetAccessibleProjects(Guid groupId, Guid endPointPrivilegeId)
        {
            var serverState = _securityService.GetServerSecurityState();

            // With security disabled every project's metadata comes back, whatever group and
            // privilege ids were passed.
            if (!serverState.SecurityEnabled)
                return _securityService.GetAllProjectAccessMetadata();

            return _securityService.GetProjectsAvailableToGroupMetadata(groupId, endPointPrivilegeId);
        }

        #region Core Request Handlers

        private string ExtractApiKey(NancyContext context)
        {
            if (context?.Request == null)
                return null;

            // The header wins when both are given; the query string is read only when the header
            // is missing, and null results when neither exists.
            var headerKey = context.Request.Headers["X-Api-Key"].FirstOrDefault();

            return headerKey ?? context.Request.Query["X-Api-Key"].Value;
        }

        private AuthContext BuildApiKeyAuth(string apiKey, out Response unauthorizedResponse)
        {
            unauthorizedResponse = null;

            // With API keys turned off in the server options no key is accepted.
            if (_securityService.IsApiKeyValidationEnabled() == false)
            {
                // This check comes before the group lookup, so with validation off even a key
                // mapped to a group is rejected.
                unauthorizedResponse = BuildUnauthorized("Access denied.");
                Log.Warning("[Access Denied] - API authentication failed: API keys are disabled.");
                return null;
            }

            var group = _securityService.GetGroupByApiKey(apiKey);
            if (group == null)
            {
                unauthorizedResponse = BuildUnauthorized("Access denied.");
                Log.Warning("[Access Denied] - API authentication failed: API key not mapped to a group.");
                return null;
            }

            // The resulting context carries only the group id, the same kind of id
            // GetAccessibleProjects takes as its group.
            return AuthContext.FromApiKey(group.Id);
        }

        private Response BuildUnauthorized(string message)
        {
            var payload = new { statusCode = 401, Error = "Unauthorized", Message = message };
            var json = JsonConvert.SerializeObject(payload);

            return new Response
            {
                StatusCode = HttpStatusCode.Unauthorized,
                ContentType = "application/json",
                Contents = stream =>
                {
                    // The body is written when the response is sent; disposing the writer flushes
                    // the serialised JSON into the response stream.
                    using (var writer = new System.IO.StreamWriter(stream))
                    {
                        writer.Write(json);
                    }
                }
            }

            /* Disable any caching of this response and its data */
            .WithHeader("Cache-Control", "no-store, no-cache, must-revalidate, proxy-revalidate")
            .WithHeader("Pragma", "no-cache")
            .WithHeader("Expires", "0")
            .WithHeader("Content-Length", json.Length.ToString())
            .WithHeader("WWW-Authenticate", "");
        }

        #endregion
    }

    public class AuthContext
    {
        public const string ContextKey = "AuthContext";

        public Guid GroupId { get; }

        /// <summary>
        /// With the constructor private, FromApiKey is the only way to build an instance.
        /// </summary>
        private AuthContext(Guid groupId)
        {
            GroupId = groupId;
        }

        public static AuthContext FromApiKey(Guid groupId)
        {
            return new AuthContext(groupId);
        }
    }

    public class UserInGroupResponse
    {
        /// <summary>
        /// True only for DetectGroupMembershipResult.Success; ThrownException stays null unless the
        /// caller passes one.
        /// </summary>
        public bool Success => this.DetectGroupMembershipResult == DetectGroupMembershipResult.Success;

        public DetectGroupMembershipResult DetectGroupMembershipResult { get; }

        public Exception ThrownException { get; }

        public UserInGroupResponse(DetectGroupMembershipResult detectGroupMembershipResult, Exception thrownException = null)
        {
            this.DetectGroupMembershipResult = detectGroupMembershipResult;
            this.ThrownException = thrownException;
        }
    }
}
