/*
 * Serves cached JavaScript and CSS bundles by name under /assets, wrapping each in a UTF-8
 * response with long-lived caching headers. Both routes share CreateResponse, so a header change
 * applies to scripts and stylesheets alike.
 */
using Nancy;
using SquishIt.Framework;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public class MinifiedAssetsModule : NancyModule
    {
        public MinifiedAssetsModule()
            : base ("/assets")
        {
            Get["/js/{version}/{name}"] = parameters =>
            {
                var bundle = Bundle.JavaScript();
                // The name route segment selects which cached bundle RenderCached returns.
                string content = bundle.RenderCached((string)parameters.name);

                return CreateResponse(content, Configuration.Instance.JavascriptMimeType);
            };

            Get["/css/{version}/{name}"] = parameters =>
            {
                var bundle = Bundle.Css();
                string content = bundle.RenderCached((string)parameters.name);

                return CreateResponse(content, Configuration.Instance.CssMimeType);
            };            
        }

        private Response CreateResponse(string content, string contentType)
        {
            // The stream factory encodes the content only when the body is written; Expires is set
            // 60 days after today's midnight and Last-Modified 30 days before it, both in RFC 1123
            // format with the invariant culture.
            return Response.FromStream(() => 
                new MemoryStream(Encoding.UTF8.GetBytes(content)), contentType)
                .WithHeader("Expires", DateTime.Today.Add(TimeSpan.FromDays(60)).ToString("R", CultureInfo.InvariantCulture))
                .WithHeader("Cache-Control", "public")
                .WithHeader("Last-Modified", DateTime.Today.Add(TimeSpan.FromDays(-30)).ToString("R", CultureInfo.InvariantCulture))
                .WithHeader("Vary", "Accept-Encoding");
        }
    }
}
