/*
 * Derives the "what's new" page for a component upgrade from the component's download location. It
 * asks IComponentDownloadUriService for the download URI, using the configured extranet API URL.
 * It then replaces the URI's last path segment with Welcome/WhatsNew.html.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine;
using Serilog;

namespace Calretec.ProductSelector.Core.Services
{
    public class ComponentUpgradeReleaseNotesService : IComponentUpgradeReleaseNotesService
    {
        private readonly IComponentDownloadUriService _componentDownloadUriService;
        private readonly IApplicationConfiguration _applicationConfiguration;

        public ComponentUpgradeReleaseNotesService(IComponentDownloadUriService componentDownloadUriService, IApplicationConfiguration applicationConfiguration)
        {
            _componentDownloadUriService = componentDownloadUriService;
            _applicationConfiguration = applicationConfiguration;
        }

        public async Task<string> GetUpgradeReleaseNotesUriAsync(ProductDescription product,
            ComponentDescription component)
        {
            var downloadUri = await _componentDownloadUriService.GetComponentDownloadUriAsync(_applicationConfiguration.ExtranetWebApiUrl, product.Name, component.Name, component.Version);

            // An empty download URI from the lookup fails here, so an unknown component ends in an
            // InvalidOperationException rather than an empty result.
            if (!Uri.TryCreate(downloadUri, UriKind.Absolute, out var downloadUriObject))
            {
                Log.Error("[ComponentUpgradeReleaseNotesService][GetUpgradeReleaseNotesUriAsync] Unable to parse Uri " + downloadUri);
                throw new InvalidOperationException("Cannot Parse Uri " + downloadUri);
            }

            var lastSegment = downloadUriObject.Segments.Last();

            // Cutting the last segment's length off the string keeps everything up to the final
            // slash. For example, .../files/2.1/Setup.zip becomes
            // .../files/2.1/Welcome/WhatsNew.html.
            var welcomePageUri = downloadUri.Substring(0, downloadUri.Length - lastSegment.Length) + "Welcome/WhatsNew.html";

            return welcomePageUri;
        }
    }
}
