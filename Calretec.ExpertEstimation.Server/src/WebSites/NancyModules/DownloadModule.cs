/*
 * Serves the client package as a zip attachment for GET requests to /download/client. It answers
 * with a 404 text reply when the zip is missing on disk.
 */
using System.IO;
using Nancy;
using Nancy.Responses;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Server.WebServices.Implementation;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public sealed class DownloadModule : NancyModule
    {
        /// <summary>
        /// The saved name carries the current version, while the bytes come from
        /// ExpertEstimationService.ClientZipLocation.
        /// </summary>
        private static readonly string ClientFileName = "Client_" + CommonConstants.CurrentVersion + ".zip";
        
        private const string DownloadModulePath = "/download";
        private const string ClientRequestPath = "/client";
        /// <summary>
        /// Public so other code can link to the full route, "/download/client".
        /// </summary>
        public const string DownloadPath = DownloadModulePath + ClientRequestPath;

        public DownloadModule()
            : base(DownloadModulePath)
        {
            Get[ClientRequestPath] = _ =>
            {
                return GetClientLatest();
            };
        }

        private Response GetClientLatest()
        {
            var filePath = ExpertEstimationService.ClientZipLocation;
            // The file is checked on each request, so a zip placed later is served without a
            // restart.
            if(!File.Exists(filePath))
            {
                var response = Response.AsText("Client.zip file not found.");
                response.StatusCode = HttpStatusCode.NotFound;
                return response;
            }
            return new GenericFileResponse(filePath, "application/zip", Context)
                .AsAttachment(ClientFileName);
        }
    }
}
