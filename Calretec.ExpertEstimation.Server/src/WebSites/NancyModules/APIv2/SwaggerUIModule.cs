/*
 * Serves the Swagger UI page: a GET to /SwaggerUI renders the view named Index, with no model
 * passed.
 */
using Nancy;
using System;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2
{
    public class SwaggerUIModule : NancyModule
    {
        public SwaggerUIModule()
        {
            Get["/SwaggerUI"] = parameters =>
            {
                return View["Index"];
            };
        }
    }
}
