/*
 * Declares the CSS, vendor script and app script files of the security web site and registers them
 * with SquishIt when Nancy starts. Bundles builds the file lists from folder prefixes and ends the
 * app list with environment-specific configuration scripts. SetUpBundles sets SquishIt's global
 * options, including NancyPathTranslator to map bundle paths onto Nancy's root path. It then
 * registers each list twice: as a cached release bundle under its public name and as a debug
 * bundle under that name plus -debug.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using Nancy.Bootstrapper;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Server.WebSites.Bundling;
using SquishIt.Framework;
using SquishIt.Framework.CSS;
using SquishIt.Framework.JavaScript;

namespace Calretec.ExpertEstimation.Server.WebSites.Bundling
{
    public static class Bundles
    {
        /// <summary>
        /// These names key the cached release bundles and, with -debug appended, the named debug
        /// bundles set up in SetUpBundles.Setup.
        /// </summary>
        public const string SecurityCssName = "security-css";
        public const string SecurityVendorScriptsName = "security-vendor-js";
        public const string SecurityVendorAppScriptsName = "security-vendor-app-js";
        /// <summary>
        /// Folder prefixes are joined to file names with no separator, so each must end in a slash.
        /// </summary>
        private const string StylesFolder = "WebSites/Content/Styles/";
        private const string ScriptsFolder = "WebSites/Content/Scripts/";
        private const string AppScriptsFolder = "WebSites/App/";

        /// <summary>
        /// Returns a new list on each call, so the two bundles built from it in Setup do not share
        /// an instance. Files are added to the bundle in list order, with app.js first and the
        /// configuration scripts last.
        /// </summary>
        public static List<BundleFile> SecurityAppScripts(SupportedEnvironment runtimeEnvironment)
        {
            var bundles = new List<BundleFile>
            {
                new BundleFile(AppScript("app.js"), true),
                new BundleFile(AppScript("Services/common.js"), true),
                new BundleFile(AppScript("Services/dataContext.js"), true),
                new BundleFile(AppScript("Services/serverOptionsContext.js"), true),
                new BundleFile(AppScript("Services/privilegeOptionsContext.js"), true),
                new BundleFile(AppScript("Services/groupsContext.js"), true),
                new BundleFile(AppScript("Services/userContext.js"), true),
                new BundleFile(AppScript("Services/backupOptionsContext.js"), true),
                new BundleFile(AppScript("Services/projectArchivingContext.js"), true),
                new BundleFile(AppScript("Services/overlay.js"), true),
                new BundleFile(AppScript("Services/node.js"), true),
                new BundleFile(AppScript("Directives/checkList.js"), true),
                new BundleFile(AppScript("config.js"), true),
                new BundleFile(AppScript("config.routes.js"), true),
                new BundleFile(AppScript("Layout/shell.js"), true),
                new BundleFile(AppScript("server/server.js"), true),
                new BundleFile(AppScript("serverOptions/serverOptions.js"), true),
                new BundleFile(AppScript("groupManagement/groupManagement.js"), true),
                new BundleFile(AppScript("groupManagement/addGroup.js"), true),
                new BundleFile(AppScript("userManagement/addUser.js"), true),
                new BundleFile(AppScript("userManagement/userManagement.js"), true),
                new BundleFile(AppScript("backupOptions/backupOptions.js"), true),
                new BundleFile(AppScript("privilegeAssignment/privilegeAssignment.js"), true),
                new BundleFile(AppScript("securityResetSwitch/securityResetSwitch.js"), true),
                new BundleFile(AppScript("connectedUsers/connectedUsers.js"), true),
                new BundleFile(AppScript("projectArchiving/projectArchiving.js"), true),
            };

            AddConfigurationFileBasedOnEnvironment(runtimeEnvironment, bundles);
            return bundles;
        }

        private static void AddConfigurationFileBasedOnEnvironment(SupportedEnvironment runtimeEnvironment, List<BundleFile> bundles)
        {
            // In a development environment the LOCALHOST_DEV script goes in just before
            // configuration.js; other environments get configuration.js alone.
            if (WebServerConfiguration.Environments.AllDevelopmentEnvironments.Contains(runtimeEnvironment))
            {
                bundles.Add(new BundleFile(AppScript("configuration.LOCALHOST_DEV.js"), true));
            }
            bundles.Add(new BundleFile(AppScript("configuration.js"), true));
        }

        private static string Style(string filename)
        {
            return string.Format("{0}{1}", StylesFolder, filename);
        }

        private static string Script(string filename)
        {
            return string.Format("{0}{1}", ScriptsFolder, filename);
        }

        /// <summary>
        /// For example, Services/common.js becomes WebSites/App/Services/common.js.
        /// </summary>
        private static string AppScript(string filename)
        {
            return string.Format("{0}{1}", AppScriptsFolder, filename);
        }

        /// <summary>
        /// A static field, so the same list instance is passed to both the release and the debug
        /// CSS bundle.
        /// </summary>
        public static List<BundleFile> SecurityCss = new List<BundleFile>
        {
            new BundleFile(Style("bootstrap.css"), true),
            new BundleFile(Style("SecuritySite.css"), true),
            new BundleFile(Style("toaster.css"), true),
            new BundleFile(Style("treeControl.css"), true),
        };

        public static List<BundleFile> SecurityVendorScripts = new List<BundleFile>
        {
            new BundleFile(Script("jquery-1.11.1.min.js"), true),
            new BundleFile(Script("site.js"), true),
            new BundleFile(Script("bootstrap.js"), true),
            new BundleFile(Script("angular.js"), true),
            new BundleFile(Script("angular-resource.js"), true),
            new BundleFile(Script("angular-route.js"), true),
            new BundleFile(Script("angular-cookies.js"), true),
            new BundleFile(Script("angular-animate.js"), true),
            new BundleFile(Script("ui-bootstrap-tpls-0.11.0.min.js"), true),
            new BundleFile(Script("jquery.actual.js"), true),
            new BundleFile(Script("toaster.js"), true),
            new BundleFile(Script("bootbox.min.js"), true),
            new BundleFile(Script("treeControl.js"), true),
            new BundleFile(Script("treeContextMenu.js"), true),
            new BundleFile(Script("jsencrypt.min.js"), true)
        };
    }

    /// <summary>
    /// Tells SquishIt where bundle sources live on disk by resolving app-relative paths against
    /// Nancy's root path.
    /// </summary>
    public class NancyPathTranslator : IPathTranslator
    {
        private readonly IRootPathProvider _rootPathProvider;

        public NancyPathTranslator(IRootPathProvider rootPathProvider)
        {
            _rootPathProvider = rootPathProvider;
        }

        public string ResolveAppRelativePathToFileSystem(string file)
        {
            // The query string is cut off first, so ~/assets/site.css?v=2 becomes
            // ~/assets/site.css.
            if (file.IndexOf('?') != -1)
            {
                file = file.Substring(0, file.IndexOf('?'));
            }

            // Leading ~ and then / characters are trimmed before one slash joins root and file:
            // with root /srv/app, ~/assets/site.css becomes /srv/app/assets/site.css.
            return _rootPathProvider.GetRootPath() + "/" + file.TrimStart('~').TrimStart('/');
        }

        public string ResolveFileSystemPathToAppRelative(string file)
        {
            var uri = new Uri(_rootPathProvider.GetRootPath());
            // Returns the file's location relative to the root path as a URI string.
            return uri.MakeRelativeUri(new Uri(file, UriKind.RelativeOrAbsolute)).ToString();
        }
    }

    /// <summary>
    /// Nancy runs IApplicationStartup implementations when the application starts, so Initialize
    /// performs the bundle setup at startup.
    /// </summary>
    public class SetUpBundles : IApplicationStartup
    {
        public void Initialize(IPipelines pipelines)
        {
            Setup();
        }

        public static void Setup()
        {

            SquishIt.Framework.Configuration.Instance.JavascriptMimeType = "application/x-javascript";
            // Puts the content hash into each bundle's path in place of the # segment in the
            // AsCached paths below, so a changed file gets a new URL.
            SquishIt.Framework.Configuration.Instance.UseHashAsVirtualDirectoryInvalidationStrategy();
            SquishIt.Framework.Configuration.Instance.UseDefaultOutputBaseHref("/");

            // Set before any bundle is built, so that SquishIt resolves ~/ paths through Nancy's
            // root path.
            SquishIt.Framework.Configuration.Instance.UsePathTranslator(new NancyPathTranslator(new DefaultRootPathProvider()));

            // cachebusting string is hash enabled
            SquishIt.Framework.Configuration.Instance.UseSHA1Hasher();

            // configure CSS assets
            BuildCssBundle(Bundles.SecurityCss).ForceRelease().AsCached(Bundles.SecurityCssName, "~/assets/css/#/" + Bundles.SecurityCssName);
            // The same files are also registered as a debug bundle named security-css-debug.
            BuildCssBundle(Bundles.SecurityCss).ForceDebug().AsNamed(Bundles.SecurityCssName + "-debug", string.Empty);

            // configure vendor JS assets
            BuildJavaScriptBundle(Bundles.SecurityVendorScripts).ForceRelease().AsCached(Bundles.SecurityVendorScriptsName, "~/assets/js/#/" + Bundles.SecurityVendorScriptsName);
            BuildJavaScriptBundle(Bundles.SecurityVendorScripts).ForceDebug().AsNamed(Bundles.SecurityVendorScriptsName + "-debug", string.Empty);

            // Defaults to Dev when EnvironmentName is not configured; the code string is converted
            // to a SupportedEnvironment, which picks the configuration scripts.
            var environment = ApplicationConfigurationHelper.GetValueOrDefault("EnvironmentName", "Dev").GetValueFromCode<SupportedEnvironment>();

            // configure app specific vendor JS assets
            BuildJavaScriptBundle(Bundles.SecurityAppScripts(environment)).ForceRelease().AsCached(Bundles.SecurityVendorAppScriptsName, "~/assets/js/#/" + Bundles.SecurityVendorAppScriptsName);
            // SecurityAppScripts is called again, which builds a second list for the debug bundle.
            BuildJavaScriptBundle(Bundles.SecurityAppScripts(environment)).ForceDebug().AsNamed(Bundles.SecurityVendorAppScriptsName + "-debug", string.Empty);
        }

        /// <summary>
        /// Returns the bundle without a release or debug mode, so the caller's ForceRelease or
        /// ForceDebug decides how it renders.
        /// </summary>
        protected static CSSBundle BuildCssBundle(List<BundleFile> files)
        {
            var bundle = Bundle.Css();

            foreach (var file in files)
            {
                var source = file.Url;
                if (file.Minify)
                {
                    bundle.AddRemote(source, source);
                }
                else
                {
                    bundle.AddMinified(source);
                }
            }

            return bundle;
        }

        /// <summary>
        /// Mirrors BuildCssBundle for scripts, applying the same per-file choice between AddRemote
        /// and AddMinified.
        /// </summary>
        protected static JavaScriptBundle BuildJavaScriptBundle(List<BundleFile> files)
        {
            var bundle = Bundle.JavaScript();

            foreach (var file in files)
            {
                var source = file.Url;
                if (file.Minify)
                {
                    bundle.AddRemote(source, source);
                }
                else
                {
                    bundle.AddMinified(source);
                }
            }

            return bundle;
        }
    }
}
