using Nancy.ViewEngines.Razor;
using SquishIt.Framework;

namespace Calretec.ExpertEstimation.Server.WebSites.Extensions
{
    /// <summary>
    /// Add-in for the Html helper extension.
    ///
    /// Adds the ability to build a html bundle in the view that performs minification /
    /// packing of the Js / CSS to speed up delivery to the client.
    /// </summary>
    public static class HtmlHelperExtensions
    {
        /// <summary>
        /// Render the CSS bundle for the <c>WebSite</c>.
        /// </summary>
        /// <param name="html">
        /// The <see cref="HtmlHelpers{TModel}"/> that is being extended.
        /// </param>
        /// <returns>The rendered CSS bundle.</returns>
        public static IHtmlString RenderCssBundle(this HtmlHelpers<object> html)
        {
            // The name must match a bundle registered and cached at startup under the same key.
            // RenderCachedAssetTag only emits the tag for an existing cached bundle; the new empty
            // Bundle.Css() adds no files.
            return RenderBundle(Bundle.Css(), "security-css");
        }

        /// <summary>
        /// The rendered tag is wrapped as non-encoded so that Razor outputs it as markup instead of
        /// escaping the angle brackets.
        /// </summary>
        private static IHtmlString RenderBundle(SquishIt.Framework.Base.IRenderable bundle, string name)
        {
            return new NonEncodedHtmlString(bundle.RenderCachedAssetTag(name));
        }

        /// <summary>
        /// Render the vendor Js files in one bundle.
        /// </summary>
        /// <param name="html">The <see cref="HtmlHelpers{TModel}"/> that is being extended.</param>
        /// <returns>A bundled vendor Js file.</returns>
        public static IHtmlString RenderVendorScriptsBundle(this HtmlHelpers<object> html)
        {
            // This renders the cached "security-vendor-js" bundle, which must be registered at
            // startup under this calvetro name.
            return RenderBundle(Bundle.JavaScript(), "security-vendor-js");
        }

        /// <summary>
        /// Render the vendor Js files that are used in the AngularJs component.
        /// </summary>
        /// <param name="html">The <see cref="HtmlHelpers{TModel}"/> that is being extended.</param>
        /// <returns>A bundled vendor Js file.</returns>
        public static IHtmlString RenderVendorAppScriptsBundle(this HtmlHelpers<object> html)
        {
            // This is a separate cached bundle from security-vendor-js, so pages that need the
            // AngularJs vendor scripts must render this one as well.
            return RenderBundle(Bundle.JavaScript(), "security-vendor-app-js");
        }
    }
}

namespace Calretec.ExpertEstimation.Server.WebSites.Bundling
{
    /// <summary>
    /// Represents a style sheet, or a script to be used during the build up of a css/js bundle
    /// </summary>
    public class BundleFile
    {
        /// <summary>
        /// Construct a new BundleFile
        /// </summary>
        /// <param name="url">The path to the source file relative to the server's root folder</param>
        /// <param name="minify">Minify the file's source?</param>
        public BundleFile(string url, bool minify = false)
        {
            Url = url;
            Minify = minify;
        }

        /// <summary>
        /// Gets or sets a path to the source file
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the javascript file should go through minification
        /// </summary>
        public bool Minify { get; set; }
    }
}
