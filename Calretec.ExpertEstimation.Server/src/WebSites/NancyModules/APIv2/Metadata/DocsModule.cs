/*
 * Sets up the API v2 Swagger documentation by passing SwaggerDocsModuleBase the route cache, the
 * "/apiv2/docs" path, a title and version, the host, port and scheme read from
 * WebServerConfiguration, and the "/apiv2" base path.
 */
using Nancy.Routing;
using Calretec.Nancy.Metadata.Swagger.Modules;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Metadata
{
    public class DocsModule : SwaggerDocsModuleBase
    {
        public DocsModule(IRouteCacheProvider routeCacheProvider)
            : base
                  (
                      routeCacheProvider, 
                      "/apiv2/docs", 
                      "Expert Estimation API Documentation", 
                      "v2.0", 
                      WebServerConfiguration.SwaggerHostAndPort, 
                      "/apiv2",
                      new[] { WebServerConfiguration.SwaggerScheme }
                  )
        {
            // This assignment replaces any content types the base constructor set, so only XML and
            // JSON are listed.
            ContentTypes = new[] { "application/xml", "application/json" };
        }
    }
}
