/*
 * Configures the Nancy application on the service's existing Autofac container. It raises the JSON
 * size limit, keeps error traces on, and maps views and static files to folders under WebSites.
 * Before each request it attaches the Windows user from the OWIN environment as a NancyUser. For
 * paths under /apiv2, except /apiv2/docs, it then resolves IApiAuthenticationService in a child
 * scope, which either ends the request with its own response or leaves an auth context in
 * ctx.Items["AuthContext"]. Errors are logged and answered with an XML or JSON error body.
 */
using Autofac;
using Nancy;
using Nancy.Bootstrapper;
using Nancy.Bootstrappers.Autofac;
using Nancy.Conventions;
using Nancy.Security;
using Calretec.ExpertEstimation.Server.WebSites.Services;
using Calretec.Nancy.Metadata.Swagger.Fluent;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceModel = Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public class NancyBootstrapper : AutofacNancyBootstrapper
    {
        static NancyBootstrapper()
        {
            // A static constructor runs once per process, before the first bootstrapper is
            // created.
            SwaggerEndpointInfoExtensions.SetJsonSchemaLicense();
        }

        protected override void ApplicationStartup(ILifetimeScope container, IPipelines pipelines)
        {
            base.ApplicationStartup(container, pipelines);

            // Lifts Nancy's JSON size cap to the largest int, so large payloads are not rejected
            // for their length.
            global::Nancy.Json.JsonSettings.MaxJsonLength = Int32.MaxValue;

            // Leaving traces enabled lets Nancy's own error output include exception details.
            StaticConfiguration.DisableErrorTraces = false;

            Conventions.ViewLocationConventions.Add((viewName, model, context) =>
            {
                // Every view name is resolved under WebSites/Views, whatever the model or request.
                return $"WebSites/Views/{viewName}";
            });
        }

        protected override void ConfigureConventions(NancyConventions nancyConventions)
        {
            base.ConfigureConventions(nancyConventions);
            // Each convention maps a requested path prefix to a folder. Both /WebSites/App and
            // /App serve WebSites/App. Both /WebSites/Content and the empty prefix serve
            // WebSites/Content.
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("WebSites/App", "WebSites/App"));
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("App", "WebSites/App"));
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("WebSites/Content", "WebSites/Content"));
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("", "WebSites/Content"));
        }

        protected override ILifetimeScope GetApplicationContainer()
        {
            // Returning the service's container means Nancy modules resolve the same registrations
            // as the rest of the service.
            return ServiceModel.IoC.Container;
        }

        protected override void RequestStartup(ILifetimeScope container, IPipelines pipelines, NancyContext context)
        {
            base.RequestStartup(container, pipelines, context);

            // Placed first so the user is attached before any other before-request hook runs.
            pipelines.BeforeRequest.AddItemToStartOfPipeline(ctx =>
            {              
                // If the server user is not a WindowsPrincipal with a WindowsIdentity, only a
                // warning is logged and the request goes on with no CurrentUser.
                if (ctx.Items["OWIN_REQUEST_ENVIRONMENT"] is IDictionary<string, object> owinRequestEnvironment &&
                owinRequestEnvironment.TryGetValue("server.User", out var serverUser) &&
                serverUser is System.Security.Principal.WindowsPrincipal windowsPrincipal)
                {
                    if (windowsPrincipal.Identity is System.Security.Principal.WindowsIdentity windowsIdentity)
                    {
                        ctx.CurrentUser = new NancyUser(windowsIdentity);
                        Log.Verbose($"Authenticated API Call - User: {ctx.CurrentUser.UserName}");
                    }
                    else
                    {
                        Log.Warning("No valid WindowsIdentity found in request.");
                    }
                }
                else
                {
                    Log.Warning("No WindowsPrincipal found in request.");
                }

                // Paths are compared in lower case. For example, /home and /APIv2/Docs/index
                // return null and go straight to routing, while /apiv2/estimates goes through API
                // authentication.
                if (!ctx.Request.Path.ToLowerInvariant().StartsWith("/apiv2") || ctx.Request.Path.ToLowerInvariant().StartsWith("/apiv2/docs"))
                {
                    return null;
                }

                // The child scope is disposed as soon as authentication finishes, so services
                // resolved for it do not outlive this hook.
                using (var scope = container.BeginLifetimeScope())
                {

                    var authService = scope.Resolve<IApiAuthenticationService>();
                    var authContext = authService.Authenticate(ctx, out var authResponse);

                    // A non-null response ends the request here, and the route handler never runs.
                    if (authResponse != null)
                    {
                        return authResponse;
                    }

                    // Route handlers read the authenticated context back from this key.
                    ctx.Items["AuthContext"] = authContext;

                    return null;
                }
            });

            // Added at the end, so it runs after any error handlers already in the pipeline.
            pipelines.OnError.AddItemToEndOfPipeline(((ctx, ex) =>
            {
                Log.Error(ex, $"An error occurred during call to {ctx.Request.Url}");
                // Any Accept entry containing "xml", such as text/xml or application/xml, selects
                // the XML body. No Accept header, or none matching, gives JSON.
                var isXmlContentType = ctx.Request.Headers.Accept.Any(i=>i.Item1.ToLower().Contains("xml"));
                if (isXmlContentType)
                {
                    return XmlErrorResponse.FromException(ex);
                }
                return JsonErrorResponse.FromException(ex);
            }));
        }
    }
}
