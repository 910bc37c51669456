/*
 * Works out the extranet and services base URLs, starting from built-in defaults that Initialise
 * replaces. Initialise first uses an override given through SetExtranetOverride; otherwise it
 * reads the assembly's own configuration file. When several extranet entries are configured, it
 * reuses the user's saved choice or asks through a picker dialog, and after the dialog it stores
 * the choice in the preference store. URLs set through the update helpers always end with a slash
 * and are checked as absolute URIs.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.UI.Views;
using Serilog;

namespace Calretec.ProductSelector.UI.Infrastructure;

public sealed class AppConfig : IApplicationConfiguration
{
    private readonly IUserPreferenceStore _userPreferenceStore;
    /// <summary>
    /// Set only by SetExtranetOverride. When it is non-blank, Initialise applies it and skips the
    /// configuration file entirely.
    /// </summary>
    private string _extranetOverride;

    public string ExtranetUrl { get; private set; } = "https://extranet.vendor.example/";

    public string ServicesUrl { get; private set; } = "https://services.vendor.example/";

    public AppConfig(IUserPreferenceStore userPreferenceStore)
    {
        _userPreferenceStore = userPreferenceStore;
    }

    /// <summary>
    /// True only when the setting parses as boolean true, such as "True" or "true". A missing,
    /// empty or unparsable value gives false.
    /// </summary>
    public static bool SkipIsolatedStorageMigration
    {
        get
        {
            var skipMigration = DllConfig.AppSettings.Settings["SkipIsolatedStorageMigration"]?.Value;

            if (string.IsNullOrEmpty(skipMigration))
            {
                return false;
            }

            return bool.TryParse(skipMigration, out var skip) && skip;
        }
    }

    public string ExtranetWebApiUrl => ExtranetUrl + "api/";

    public void SetExtranetOverride(string extranetUrl)
    {
        if (string.IsNullOrWhiteSpace(extranetUrl))
        {
            return;
        }

        _extranetOverride = extranetUrl;
    }

    public void Initialise()
    {
        if (!string.IsNullOrWhiteSpace(_extranetOverride))
        {
            UpdateExtranetUri(_extranetOverride);
            return;
        }

        var extranetUri = DllConfig.AppSettings.Settings["ExtranetLocation"]?.Value;

        var servicesLocation = DllConfig.AppSettings.Settings["ServicesLocation"]?.Value;

        // The services URL is applied before any extranet branch returns. The override path is
        // therefore the only one that leaves it at its default, even when ServicesLocation is set.
        UpdateServicesUri(servicesLocation);

        if (string.IsNullOrWhiteSpace(extranetUri))
        {
            UpdateExtranetUri("https://extranet.vendor.example/");
            return;
        }

        // Entries are separated by semicolons and blank ones are dropped. For example "a;;b;"
        // yields two entries, a and b, which leads to the multiple-entry handling below.
        var extranetUris = extranetUri
            .Split(';')
            .Where(item => !string.IsNullOrWhiteSpace(item))
            .ToArray();

        if (extranetUris.Length == 0)
        {
            Log.Error("ExtranetLocation had zero valid elements, using default.");
            UpdateExtranetUri("https://extranet.vendor.example/");
            return;
        }

        if (extranetUris.Length == 1)
        {
            UpdateExtranetUri(extranetUris[0]);
            return;
        }

        var preferences = _userPreferenceStore.GetModel();

        // With several entries, a start that launches a product or carries a restart action skips
        // the dialog and reuses the saved URI, falling back to the first entry when none was
        // saved.
        if (ShouldUseSavedExtranetDetails())
        {
            if (string.IsNullOrWhiteSpace(preferences.LastUsedExtranetUri))
            {
                preferences.LastUsedExtranetUri = extranetUris.First();
            }

            UpdateExtranetUri(preferences.LastUsedExtranetUri);
            return;
        }

        // A WPF dialog needs a single-threaded apartment thread, so the picker runs on its own STA
        // thread. Join blocks until it closes, so ExtranetUrl is set before the preference is
        // saved. A null or false result keeps the last used URI.
        var thread = new Thread(() =>
        {
            if (string.IsNullOrWhiteSpace(preferences.LastUsedExtranetUri))
            {
                preferences.LastUsedExtranetUri = extranetUris.First();
            }

            var extranetUriView = new ExtranetUriView(extranetUris, preferences.LastUsedExtranetUri);

            var result = extranetUriView.ShowDialog();

            var newExtranetUri = result ?? false ? extranetUriView.SelectedUrl : preferences.LastUsedExtranetUri;

            UpdateExtranetUri(newExtranetUri);
        });

        thread.SetApartmentState(ApartmentState.STA);

        thread.Start();

        thread.Join();

        // Remember the used URI for later starts
        preferences.LastUsedExtranetUri = ExtranetUrl;

        _userPreferenceStore.Save();
    }

    private static bool ShouldUseSavedExtranetDetails()
    {
        var startupArgs = StartupArgs.ParsedStartupArgs;

        if (startupArgs == null)
        {
            return false;
        }

        if (startupArgs.ShouldLaunchProduct())
        {
            return true;
        }

        return startupArgs.RestartAction.HasValue;
    }

    /// <summary>
    /// A blank configured value leaves the default services URL in place. Otherwise the value gets
    /// the same slash and absolute-URI handling as the extranet URL.
    /// </summary>
    private void UpdateServicesUri(string servicesLocation)
    {
        if (string.IsNullOrWhiteSpace(servicesLocation))
        {
            return;
        }

        servicesLocation = AppendTrailingSlashIfRequired(servicesLocation);

        ValidateAndThrowException(servicesLocation);

        ServicesUrl = servicesLocation;
    }

    private void UpdateExtranetUri(string extranetLocation)
    {
        extranetLocation = AppendTrailingSlashIfRequired(extranetLocation);

        ValidateAndThrowException(extranetLocation);

        ExtranetUrl = extranetLocation;
    }

    /// <summary>
    /// Adds a slash only when one is missing: "host/path" becomes "host/path/", while "host/path/"
    /// is returned unchanged.
    /// </summary>
    private static string AppendTrailingSlashIfRequired(string extranetLocation)
    {
        if (!extranetLocation.EndsWith("/"))
        {
            extranetLocation += "/";
        }

        return extranetLocation;
    }

    /// <summary>
    /// Throws UriFormatException unless the string is a well-formed absolute URI, so the property
    /// being updated is left unchanged.
    /// </summary>
    private static void ValidateAndThrowException(string result)
    {
        if (!Uri.IsWellFormedUriString(result, UriKind.Absolute))
        {
            throw new UriFormatException("The specified ExtranetLocation is not a valid URI.");
        }
    }

    /// <summary>
    /// Opened once from the configuration file that belongs to this assembly's location. It is
    /// shared by the static setting and Initialise.
    /// </summary>
    private static readonly System.Configuration.Configuration DllConfig = ConfigurationManager.OpenExeConfiguration(
        Assembly.GetExecutingAssembly().Location);
}
