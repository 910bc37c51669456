/*
 * Guards this module's requests with a cookie-based JWT check and serves the home or login view at
 * the root. A Before hook lets /login and the manual-login API through; otherwise it reads the
 * AuthToken cookie, decodes it to a username and sets Context.CurrentUser, redirecting to /login
 * when the cookie is missing or decodes to nothing. The root route then uses that user and cookie
 * to choose the view.
 */
using System;
using Nancy;
using Serilog;
using Nancy.Responses;
using Nancy.Security;
using Calretec.ExpertEstimation.Server.Authentication;
using Nancy.Responses.Negotiation;
using Calretec.ExpertEstimation.Domain.Services.Security;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public class SecurityMainModule : NancyModule
    {
        // Constructor
        public SecurityMainModule(Calretec.ExpertEstimation.Server.WebSites.Services.IAdService adService, ISecurityConfigurationQueryDomainService securityConfigurationQueryDomainService)
        {
            // Pipeline
            this.Before += ctx =>
            {
                // Skip authentication for login page and manual login API
                if (ctx.Request.Path.Equals("/login", StringComparison.OrdinalIgnoreCase) ||
                    ctx.Request.Path.Equals("/api/auth/manual-login", StringComparison.OrdinalIgnoreCase))
                {
                    // Returning null from a Before hook lets the request continue to its route;
                    // the path checks ignore case, so /LOGIN also passes.
                    return null;
                }

                // Check for JWT token cookie
                string token;
                ctx.Request.Cookies.TryGetValue("AuthToken", out token);

                if (string.IsNullOrEmpty(token))
                {
                    Log.Debug("No AuthToken cookie found, redirecting to login.");
                    return Response.AsRedirect("/login");
                }

                // Decode and validate the token
                var username = JwtHelper.DecodeToken(token);

                // A null or empty username from DecodeToken counts as a failed token and ends the
                // request with a redirect.
                if (string.IsNullOrEmpty(username))
                {
                    Log.Debug("Invalid authentication token, redirecting to login.");
                    return Response.AsRedirect("/login");
                }

                // Set the current user using our JWT user identity
                ctx.CurrentUser = new JwtUserIdentity(username);
                Log.Debug($"User authenticated (JWT): {username}");

                return null;
            };

            // Home is rendered only when a user is set and the cookie is present; otherwise the
            // login view is returned at the same URL.
            Get["/"] = _ =>
            {
                // Check if user has valid authentication token
                if (this.Context.CurrentUser != null && this.Context.Request.Cookies.ContainsKey("AuthToken"))
                {
                    Log.Debug("Serving home for " + this.Context.CurrentUser.UserName);
                    return this.RenderAppHome();
                }
                else
                {
                    Log.Debug("No user authenticated, serving login page.");
                    return this.RenderAppLogin();
                }
            };
        }

        private Negotiator RenderView(string viewName)
        {
            // The model gives either view the username, or null when no user is set.
            var model = new { ClientUsername = this.Context.CurrentUser?.UserName };
            // These headers turn off caching for HTTP/1.1 clients, HTTP/1.0 clients and proxies,
            // so each visit reaches the server again.
            return View[viewName, model]
                .WithHeader("Content-Type", "text/html; charset=utf-8")
                .WithHeader("Cache-Control", "no-cache, no-store, must-revalidate")
                .WithHeader("Pragma", "no-cache")
                .WithHeader("Expires", "0");
        }

        private Negotiator RenderAppLogin()
        {
            return this.RenderView("Login");
        }

        private Negotiator RenderAppHome()
        {
            return this.RenderView("Home");
        }
    }
}
