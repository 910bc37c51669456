/*
 * Wraps one component of a product for display, exposing its selected version, its installed
 * version and the install, upgrade, launch and uninstall flags a view binds to. The constructor
 * works out whether the running Product Selector is older than the component requires, then starts
 * a background lookup of the upgrade release-notes URI, exposed as Initialization. Setting
 * InstalledVersion recomputes the newer available versions and raises change notifications for
 * every flag derived from it. ChangeVersionAsync swaps the selected version and repeats the
 * release-notes lookup.
 */
using Caliburn.Micro;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Services;
using Calretec.ProductSelector.Core;
using Serilog;
using System;
using System.Linq.Expressions;
using System.Linq;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class ComponentDescriptionViewModel : PropertyChangedBase
    {
        private readonly IComponentUpgradeReleaseNotesService _componentUpgradeReleaseNotesService;
        private readonly IUriExistsService _uriExistsService;
        private readonly IMessageBoxService _messageBoxService;
        private Version _installedVersion;
        private string _launchLocation;
        private string _upgradeReleaseNotesUri;
        private ComponentVersion[] _upgradeVersions;

        public ComponentDescriptionViewModel(
            IComponentUpgradeReleaseNotesService? componentUpgradeReleaseNotesService,
            IUriExistsService uriExistsService,
            IMessageBoxService messageBoxService,
            ProductDescription product,
            ComponentDescription component)
        {
            Product = product;
            Component = component;
            _componentUpgradeReleaseNotesService = componentUpgradeReleaseNotesService;
            _uriExistsService = uriExistsService;
            _messageBoxService = messageBoxService;
            RequiredProductSelectorVersion = component.RequiredProductSelectorVersion;
            // Computed once here from the running Product Selector's version; the property is
            // get-only, so it keeps this value for the view model's lifetime.
            RequiresProductSelectorUpdateToInstall = CheckRequiresProductSelectorUpdateToInstall(Constants.ProductSelectorVersion);
            // Starts the release-notes lookup without awaiting it, so callers that need
            // UpgradeReleaseNotesUri filled in should await Initialization. It runs last because
            // the lookup reads Product, Component and the injected services assigned above.
            Initialization = InitialiseAsync();
        }

        /// <summary>
        /// Keeps only the available versions strictly newer than the installed one. For example,
        /// with 2.1 installed and 2.0, 2.1 and 3.0 available, only 3.0 remains. With no installed
        /// version or no list, the result is an empty array rather than null. Each version string
        /// is parsed with new Version, which throws if the string is not a valid version.
        /// </summary>
        private void LoadUpgradeVersions()
        {
            if (Component.AvailableVersions == null || InstalledVersion is null)
            {
                UpgradeVersions = [];
                return;
            }

            UpgradeVersions = Component?.AvailableVersions
                .Where(component => new Version(component.VersionNumber.Version) > InstalledVersion)
                .ToArray();
        }

        public ComponentVersion[] UpgradeVersions
        {
            get => _upgradeVersions;
            private set
            {
                _upgradeVersions = value;
                NotifyOfPropertyChange(() => UpgradeVersions);
            }
        }

        public ProductDescription Product { get; }

        public ComponentDescription Component { get; }

        /// <summary>
        /// Returns empty when no release-notes service was supplied, when the service returns a
        /// blank URI, or when the existence check fails. Only a URI that passes the existence check
        /// is returned.
        /// </summary>
        private async Task<string> GetUpgradeReleaseNotesUriAsync()
        {
            string url;
            try
            {
                if (_componentUpgradeReleaseNotesService is null)
                {
                    return string.Empty;
                }

                string uri = await _componentUpgradeReleaseNotesService.GetUpgradeReleaseNotesUriAsync(Product, Component);

                url = string.IsNullOrWhiteSpace(uri) ?
                    string.Empty :
                    await _uriExistsService.UriExistsAsync(uri) ?
                        uri : string.Empty;
            }
            catch (ComponentServiceUnavailableException ex)
            {
                // Only the service-unavailable exception is handled here, by logging it, showing a
                // message box and falling back to no URI. Any other exception propagates to
                // whoever awaits the lookup, such as Initialization.
                Log.Error(ex,
                    "[ComponentDescriptionViewModel][GetUpgradeReleaseNotesUriAsync] " +
                    "Could not find update release notes url " +
                    $"{Product.Name} {Component.Name}.");
                _messageBoxService.Show(
                    $"Upgrade Release Notes Not Found\r\n{ex.Message}",
                    "Upgrade Release Notes",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
                url = string.Empty;
            }

            return url;

        }

        public string Name => Component.Name;

        public Version Version => Component.Version;

        public Version RequiredProductSelectorVersion { get; }

        public bool RequiresProductSelectorUpdateToInstall { get; }

        public bool IsShellComponent => Component.IsShellComponent();

        public Version InstalledVersion
        {
            get => _installedVersion;
            set
            {
                // Equals handles null on either side, so clearing an already-null value or setting
                // the same version again raises no notifications and does not recompute the
                // upgrade list.
                if (Equals(value, _installedVersion))
                {
                    return;
                }

                _installedVersion = value;

                // Recomputed before the notifications below so that bindings refreshing on them
                // see the list for the new installed version.
                LoadUpgradeVersions();

                NotifyOfPropertyChange(() => InstalledVersion);
                NotifyOfPropertyChange(() => IsInstalled);
                NotifyOfPropertyChange(() => CanLaunch);
                NotifyOfPropertyChange(() => CanInstall);
                NotifyOfPropertyChange(() => CanUpgrade);
                NotifyOfPropertyChange(() => CanUpgradeOrInstall);
                NotifyOfPropertyChange(() => CanUninstall);
                // These notifications refresh bindings only; the URI itself is fetched again only
                // through InitialiseAsync.
                NotifyOfPropertyChange(() => UpgradeReleaseNotesUri);
                NotifyOfPropertyChange(() => UpgradeReleaseNotesLinkLabel);
            }
        }

        public string LaunchLocation
        {
            get => _launchLocation;
            set
            {
                if (value == _launchLocation)
                {
                    return;
                }

                _launchLocation = value;

                NotifyOfPropertyChange(() => LaunchLocation);
                NotifyOfPropertyChange(() => CanLaunch);
            }
        }

        public bool IsInstalled => InstalledVersion is not null;

        public virtual bool CanLaunch => IsInstalled && !string.IsNullOrWhiteSpace(LaunchLocation);

        /// <summary>
        /// Install is offered only when nothing is installed and a version is selected.
        /// </summary>
        public virtual bool CanInstall => InstalledVersion is null && Version is not null;

        public bool ThereAreReleaseNotes => !string.IsNullOrWhiteSpace(UpgradeReleaseNotesUri);

        public bool CanUpgrade
        {
            get
            {
                if (InstalledVersion is null)
                {
                    return false;
                }

                // True only when the selected version is newer than the installed one. For
                // example, selecting 3.0 over an installed 2.1 gives true, while selecting 2.0
                // gives false.
                return Version > InstalledVersion;
            }
        }

        public bool CanUpgradeOrInstall => CanUpgrade || CanInstall;

        public string UpgradeReleaseNotesUri
        {
            get => _upgradeReleaseNotesUri;
            private set
            {
                _upgradeReleaseNotesUri = value;
                NotifyOfPropertyChange(() => UpgradeReleaseNotesUri);
                NotifyOfPropertyChange(() => UpgradeReleaseNotesLinkLabel);
                NotifyOfPropertyChange(() => ShowReleaseNotes);
                NotifyOfPropertyChange(() => ThereAreReleaseNotes);
                NotifyOfPropertyChange(() => OpenReleaseNotesLinkLabel);
            }
        }

        public string UpgradeProductSelectorLabel => RequiresProductSelectorUpdateToInstall
                                                         ? "Upgrade Product Selector"
                                                         : string.Empty;

        /// <summary>
        /// The prefix comes from UpgradeProductSelectorLabel, which is empty when no update is
        /// required.
        /// </summary>
        public string ProductSelectorUpgradeMessage =>
            $"{UpgradeProductSelectorLabel} to version {RequiredProductSelectorVersion}";

        public string UpgradeReleaseNotesLinkLabel =>
            $"Release notes for version {Component.Version}";

        public string OpenReleaseNotesLinkLabel
        {
            get
            {
                if (!ThereAreReleaseNotes)
                {
                    return string.Empty;
                }

                return "View release notes";
            }
        }

        public virtual bool CanUninstall => InstalledVersion is not null;

        /// <summary>
        /// Release notes are shown only when a URI was found and the component can currently be
        /// installed or upgraded.
        /// </summary>
        public bool ShowReleaseNotes => ThereAreReleaseNotes && CanUpgradeOrInstall;

        public bool RequiresShortcut => IsShellComponent;

        public Task Initialization { get; }

        /// <summary>
        /// Writes the new version into the shared ComponentDescription, so other holders of that
        /// same instance see the change. It then awaits a fresh release-notes lookup, which
        /// receives the updated Component.
        /// </summary>
        public async Task ChangeVersionAsync(ComponentVersion componentVersion)
        {
            Component.Version = componentVersion.VersionNumber;
            NotifyOfPropertyChange(() => Version);
            NotifyOfPropertyChange(() => CanInstall);
            NotifyOfPropertyChange(() => CanUpgrade);
            NotifyOfPropertyChange(() => CanUpgradeOrInstall);
            await InitialiseAsync();
        }

        private async Task InitialiseAsync()
        {
            UpgradeReleaseNotesUri = await GetUpgradeReleaseNotesUriAsync();
        }

        /// <summary>
        /// True only when the component declares a required version above the running one. For
        /// example, required 2.5 against a running 2.3 gives true, and no requirement gives false.
        /// </summary>
        private bool CheckRequiresProductSelectorUpdateToInstall(Version currentProductSelector)
        {
            if (RequiredProductSelectorVersion == null)
            {
                return false;
            }

            if (Equals(RequiredProductSelectorVersion, null))
            {
                return false;
            }

            return RequiredProductSelectorVersion > currentProductSelector;
        }
    }
}
