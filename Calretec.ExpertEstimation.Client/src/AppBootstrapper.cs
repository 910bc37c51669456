/*
 * Boots the client on Caliburn.Micro with an Autofac container. The constructor sets TLS, logging,
 * the container, protobuf, view location and DevExpress binding conventions, then calls
 * Initialize. Caliburn resolves views and view models through GetInstance and GetAllInstances.
 * These use a lifetime scope registered for the requested type, once only, by
 * SetLifetimeScopeForViewModel, or the root container when none is registered. OnStartup prepares
 * rendering, theme, the splash screen and the server connection, shows the shell, and may open a
 * startup project. Closing the main window can prompt, cleans up autosaves and broadcasts a
 * pre-close request, and exit flushes preferences.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Autofac;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.Client.Views.Shared.DXSplashScreen;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.ErrorReporting;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Diagnostics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Client.Properties;
using IUserSettingsProvider = Calretec.ExpertEstimation.ClientInfrastructure.Providers.IUserSettingsProvider;
using IoC = Calretec.ExpertEstimation.ClientInfrastructure.IoC;
using Serilog;
using System.Windows.Interop;

namespace Calretec.ExpertEstimation.Client {

    /// <summary>
    /// This is the main entry point into the <see cref="Application"/> and bootstrapper for the app.
    /// Most (not all) of the following in the bootstrapper were taken from the Learning Lample app of
    /// Caliburn.Micro, original source can be found at:
    /// https://github.com/Caliburn-Micro/LearningLampWpf.
    /// </summary>
    public class AppBootstrapper : BootstrapperBase {

        /// <summary>
        /// Holds a lifetime scope for the next resolution of a type. Each entry is removed by the
        /// first GetInstance or GetAllInstances call for that type, so a registration applies to a
        /// single request.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ILifetimeScope> _lifetimeScopes = new ConcurrentDictionary<Type, ILifetimeScope>();
        internal static void SetLifetimeScopeForViewModel(Type type, ILifetimeScope lifetimeScope) {
            // The key is the type that LocateTypeForModelType, configured below, returns for the
            // given type: the located view type. The scope is therefore used when Caliburn next
            // asks for that view.
            var viewModelType = ViewLocator.LocateTypeForModelType(type, null, null);
            _lifetimeScopes[viewModelType] = lifetimeScope;
        }

        /// <summary>
        /// Passing true makes the Caliburn base class use the WPF Application, so its startup, exit
        /// and unhandled-exception hooks are wired.
        /// </summary>
        public AppBootstrapper()
            : base(true) {

            // Force-enable TLS 1.2 for network communications.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Configure logging.
            var version = GetType().Assembly.GetName().Version;
            var loggingPath = Path.Combine(CommonConstants.UserLogsPath, "EEClient_{0}-.eelog".FormatWith(version));
            var errorLoggingPath = Path.Combine(CommonConstants.UserLogsPath, "EEClient_Error_{0}-.eelog".FormatWith(version));
            var debugLoggingPath = Path.Combine(CommonConstants.UserLogsPath, "EEClient_Debug_{0}-.eelog".FormatWith(version));
            
            // Logging is configured before the try block, so the Fatal entry in the catch below
            // has somewhere to go.
            ClientLogBootstrapper.Bootstrap(loggingPath, errorLoggingPath, debugLoggingPath);

            // This gets the starting counters right off the bat to compare at, so the difference at close isn't wildly inaccurate.
            SystemInformationDiagnostics.PrefetchCountersOnApplicationStart();

            // Order matters. Later steps resolve from IoC.Container, so it comes first. Initialize
            // comes last because it makes Caliburn start calling back into this class. Any failure
            // is logged as Fatal and rethrown, so construction fails.
            try {
                // Initialize IoC, i.e. the various services, models and view models.
                IoC.LetThereBeIoC(GetType().Assembly);
                GenerateRootLifetimeScopeReference();

                // Initialize protocol buffers configuration
                ClientProtobufInit.Init();

                // Configure view location strategy
                ConfigureViewLocationStrategy();
                AddElementConventions();

                // Update the logging level based on user settings.
                SetClientLoggingLevelFromOptions();
                
                // Log some static info at various levels for verification.
                OutputLoggingLevels();

                // Set configuration and start the framework
                Initialize();
            }
            catch (Exception ex) {
                Log.Fatal(ex, "Exception in App Bootstrapper");
                throw;
            }
        }

        /// <summary>
        /// Registers a reference resolved from the root container with the lifetime tracker.
        /// </summary>
        private void GenerateRootLifetimeScopeReference() {
            var resourceTracker = IoC.Container.Resolve<ILifetimeReference>();
            IoC.Container.Resolve<ILifetimeTracker>().AddReference(resourceTracker);
        }

        /// <summary>
        /// Writes one entry per level. Because this runs after SetClientLoggingLevelFromOptions,
        /// the log shows which levels pass the user's chosen minimum.
        /// </summary>
        private void OutputLoggingLevels() {
            var clientAssemblyVersion = GetType().Assembly.GetName().Version.ToString();
            Log.Information("Client application has been started version {ClientVersion}.", clientAssemblyVersion);
            Log.Fatal("Logging Fatal at application startup");
            Log.Error("Logging Error at application startup");
            Log.Warning("Logging Warning at application startup");
            Log.Information("Logging Information at application startup");
            Log.Debug("Logging Debug at application startup");
            Log.Verbose("Logging Verbose at application startup");
        }

        private void SetClientLoggingLevelFromOptions() {
            var userPreferenceStore = IoC.Container.Resolve<IUserPreferenceStore>();
            var userSettingsModel = userPreferenceStore.GetOrCreate<UserSettingsModel>();
            // When the settings, options or general options are missing, the minimum level set
            // during log bootstrapping is kept.
            if (userSettingsModel?.Options?.GeneralOptions == null) {
                return;
            }
            CommonConstants.LogAdjuster.MinimumLevel = userSettingsModel.Options.GeneralOptions.LoggingLevel;
        }

        private static void WaitForServerToBeReady() {
            // If the named mutex exists, waits up to 30000 ms for it. If no such mutex exists,
            // nothing waits.
            if (Mutex.TryOpenExisting("Local\\Calretec.ExpertEstimation.Server", out var mutex)) {
                if (!mutex.WaitOne(30000)) {
                    System.Diagnostics.Debugger.Break();
                }
            }

            mutex?.Dispose();
        }

        /// <summary>
        /// Uses the scope registered for this type, or the root container. An empty or whitespace
        /// key resolves unnamed; any other key resolves the named registration. A disposed scope is
        /// logged and yields null instead of throwing.
        /// </summary>
        protected override object GetInstance(Type service, string key) {
            if (!_lifetimeScopes.TryGetValue(service, out var lifetimeScope)) {
                lifetimeScope = IoC.Container;
            }

            // The entry is removed whether or not it was found, so the scope is used for this one
            // request only.
            _lifetimeScopes.TryRemove(service, out _);

            try {
                return string.IsNullOrWhiteSpace(key) ? lifetimeScope.Resolve(service) : lifetimeScope.ResolveNamed(key, service);
            }
            catch (ObjectDisposedException e) {
                Log.Warning(e, "[AppBootstrapper][GetInstance] LifetimeScope was disposed. Scope Type {0} Service Type {1} Key {2}", lifetimeScope.GetType().FullName, service.FullName, key);
                return null;
            }
        }

        protected override IEnumerable<object> GetAllInstances(Type service) {
            if (!_lifetimeScopes.TryGetValue(service, out var lifetimeScope)) {
                lifetimeScope = IoC.Container;
            }

            _lifetimeScopes.TryRemove(service, out _);

            try {
                // Resolving IEnumerable of the service returns every registration for it from the
                // chosen scope. A disposed scope yields null, as in GetInstance.
                return (IEnumerable<object>)lifetimeScope.Resolve(typeof(IEnumerable<>).MakeGenericType(service));
            }
            catch (ObjectDisposedException e) {
                Log.Warning(e, "[AppBootstrapper][GetAllInstances] LifetimeScope was disposed. Scope Type {0} Service Type {1}", lifetimeScope.GetType().FullName, service.FullName);
                return null;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        protected override void BuildUp(object instance) {
            // Error handling is attached before property injection, so any IResult that Caliburn
            // builds up reports failed coroutines.
            SubscribeToCoroutineErrors(instance);

            IoC.Container.InjectProperties(instance);
        }

        protected override void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            // Routes Caliburn's dispatcher exceptions through App, which marks them handled and
            // shows the error dialog.
            App.OnDispatcherUnhandledException(sender, e);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private static void SubscribeToCoroutineErrors(object instance) {
            if (instance is IResult r) {
                r.Completed += (_, e) => {
                    // Only completions that carry an error and were not cancelled open the error
                    // dialog. Successful and cancelled results are ignored.
                    if (e.Error != null && !e.WasCancelled) {
                        System.Threading.Tasks.Task.Run(() => ApplicationErrorHandler.HandleErrorWithDialog(e.Error));
                    }
                };
            }
        }

        private static void ConfigureViewLocationStrategy() {
            // Replaces Caliburn's view lookup. A null model type, or one with no type to map to,
            // is logged and gives null instead of throwing.
            ViewLocator.LocateTypeForModelType = (modelType, _, context) => {

                if (modelType == null) {
                    Log.Error("[ViewLocator][LocateTypeForModelType] param modelType was null");
                    return null;
                }

                var viewModelType = GetViewModelType(modelType);
                if (viewModelType == null) {
                    Log.Error("[ViewLocator][LocateTypeForModelType] viewModelType was null for type {modelType}", modelType);
                    return null;
                }

                if (viewModelType.AssemblyQualifiedName == null) {
                    throw new ArgumentException("View location requires named model types.");
                }

                // The model type is first redirected through UseViewAttribute, then every
                // "ViewModel" in its assembly-qualified name becomes "View". For example,
                // "A.ViewModels.Shell.ShellViewModel, A" becomes "A.Views.Shell.ShellView, A".
                var viewTypeName = viewModelType.AssemblyQualifiedName.Replace("ViewModel", "View");
                var contextName = (string)context;
                if (contextName != null) {
                    // The context name goes before the last "View" in the name. Taking the example
                    // above with context "Edit", and an assembly name without "View", the result
                    // is "A.Views.Shell.ShellEditView, A".
                    viewTypeName = viewTypeName.Insert(viewTypeName.LastIndexOf("View", StringComparison.Ordinal), contextName);
                }

                // If that type does not exist, it falls back to "Default" + context + "View" in
                // DefaultView's namespace. A null context gives DefaultView itself. If neither
                // type exists, the result is null.
                return Type.GetType(viewTypeName) ?? Type.GetType(_defaultViewNamespace + ".Default" + contextName + "View");
            };
        }

        /// <summary>
        /// Caliburn binds a named control by convention only for WPF's own controls; the DevExpress
        /// editors and grids that views name after a view model member bind through these: an
        /// editor's EditValue, and a grid's rows (ItemsSource) with its focused row (CurrentItem)
        /// to the member ActiveX, SelectedX or CurrentX (X the list's name made singular).
        /// </summary>
        private static void AddElementConventions() {
            ConventionManager.AddElementConvention<DevExpress.Xpf.Editors.BaseEdit>(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty, "EditValue", "EditValueChanged");
            ConventionManager.AddElementConvention<DevExpress.Xpf.Grid.DataControlBase>(DevExpress.Xpf.Grid.DataControlBase.ItemsSourceProperty, "SelectedItem", "SelectedItemChanged")
                .ApplyBinding = (viewModelType, path, property, element, convention) => {
                    // If the convention does not set the ItemsSource binding, it reports false and
                    // the focused-row binding is not configured either.
                    if (!ConventionManager.SetBindingWithoutBindingOrValueOverwrite(viewModelType, path, property, element, convention, DevExpress.Xpf.Grid.DataControlBase.ItemsSourceProperty)) {
                        return false;
                    }

                    ConventionManager.ConfigureSelectedItem(element, DevExpress.Xpf.Grid.DataControlBase.CurrentItemProperty, viewModelType, path);
                    return true;
                };
        }

        private static readonly String _defaultViewNamespace = typeof(Views.Default.DefaultView).Namespace;

        /// <summary>
        /// Returns the ViewModelType of the first UseViewAttribute found, including inherited ones,
        /// so a view model can reuse another view model's view. A type without the attribute is
        /// returned unchanged.
        /// </summary>
        private static Type GetViewModelType(Type viewModelType) {
            if (viewModelType == null) {
                throw new ArgumentNullException(nameof(viewModelType));
            }
            
            var customViewLocations = viewModelType.GetCustomAttributes(typeof(UseViewAttribute), true);
            if (!customViewLocations.Any()) {
                return viewModelType;
            }

            var customViewLocation = customViewLocations.Cast<UseViewAttribute>().FirstOrDefault();
            if (customViewLocation != null) {
                viewModelType = customViewLocation.ViewModelType;
            }

            return viewModelType;
        }

        protected override void OnStartup(object sender, StartupEventArgs e) {
            // Render mode and theme are applied before any window is created.
            SetProcessRenderMode();
            InitializeThemes();

            // Both configuration flags default to false when absent, so the cache stays enabled
            // and the splash screen is shown.
            CommonConstants.DisableCache = ApplicationConfigurationHelper.GetValueOrDefault("DisableCache", false);
            
            if (!ApplicationConfigurationHelper.GetValueOrDefault("SkipSplashScreen", false)) {
                SplashScreenManager.Create(() => new SplashScreenWindow()).ShowOnStartup(true);
            }

            // Forces blocking execution of connecting the provider - connection status/interface then understood
            // to be available for subscribers.
            IoC.Container.Resolve<ISecurityProvider>();
            // These are resolved only to trigger their construction before the shell appears.
            IoC.Container.Resolve<IConnectedUsersProvider>();
            // Registers this client with the server (and loads the user's privileges) before any
            // project opens: the server's project list, folder and user messages reach it from now.
            IoC.Container.Resolve<Infrastructure.Messaging.IClientMessageSubscriptionManager>().Connect();
            // The installation id is stored before the root view is shown, so error reports from
            // this point on carry it.
            SetupApplicationDefaults();
            
            base.OnStartup(sender, e);

            // After this, closing the main window ends the application.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            DisplayRootViewFor<ShellViewModel>();
            IoC.Container.Resolve<Infrastructure.Shortcuts.IShortcutHandler>().Initialize(IoC.Container.Resolve<ShellViewModel>());
            // The Closing handler can only be attached once DisplayRootViewFor has created the
            // main window.
            base.Application.MainWindow.Closing += ApplicationClosing;

            // The project the shell launched the client with (App.Launch) opens as the Open page's
            // Open opens one.
            if (App.StartupProjectId.HasValue) {
                // Coroutine.BeginExecute starts the open sequence without waiting for it, so
                // OnStartup returns while the project is still opening.
                Coroutine.BeginExecute(Infrastructure.Results.Workspace.OpenExistingProjectWorkspace(App.StartupProjectId.Value, IoC.Container.Resolve<IProjectsProvider>(),
                    IoC.Container.Resolve<IModalDialogProvider>(), IoC.Container.Resolve<IConnectedServerDetails>(),
                    IoC.Container.Resolve<ViewModels.File.Projects.Create.IProjectAccessCheck>()).GetEnumerator());
            }
        }

        private void ApplicationClosing(object sender, System.ComponentModel.CancelEventArgs e) {

            // this is needed because when Cancel Close has been triggered
            // it goes through the viewmodel first which will cancel
            // the view closing 
            // but then the view uses the cancelled status to exit the app
            // which then triggers the view model to close at this
            // point Cancel will have been set to false by the view hence
            // the below boolean flag
            if (!e.Cancel) {

                // The exit prompt is shown only once the licence for this calvetro client version has
                // been accepted; otherwise closing proceeds without asking.
                if (HasAcceptedLicence()) {

                    var shouldExit = ConfirmExit();
                    if (!shouldExit) {
                        // A declined prompt cancels the close before any cleanup and leaves this
                        // handler attached, so the next close attempt prompts again.
                        e.Cancel = true;
                        return;
                    }
                }

                // Cleanup failures are logged inside the method, so they never block closing.
                CleanupCostEstimateAutosaves();

                var eventBroker = IoC.Container.Resolve<IClientEventBroker>();
                eventBroker.PublishClientRequest(new PerformActionsBeforeApplicationCloseClientRequest(), true);
                eventBroker.UnSubscribeAll();

                // Detaching after cleanup keeps a later Closing event on this window from
                // prompting or cleaning up a second time.
                base.Application.MainWindow.Closing -= ApplicationClosing;
            }
        }

        private void CleanupCostEstimateAutosaves() {
            try {
                var userSettings = IoC.Container.Resolve<IUserSettingsProvider>();
                var costEstimateAutosaveRepository = IoC.Container.Resolve<ICostEstimateAutosaveRepository>();
                var costEstimateOptions = userSettings.GetSetting<OptionsModel>(m => m.Options).CostEstimateOptions;
                // Uses the AutosaveRetentionDays value from the cost estimate options. Any
                // exception, including one from missing options, is logged and not rethrown.
                costEstimateAutosaveRepository.AutosaveRetentionAgeCleanup(costEstimateOptions.AutosaveRetentionDays);
            }
            catch (Exception ex) {
                Log.Error(ex, "[AppBootstrapper][CleanupCostEstimateAutosaves] failed to cleanup on application closing");
            }
        }

        private bool HasAcceptedLicence() {
            var preferenceStore = IoC.Container.Resolve<IUserPreferenceStore>();
            var licenceInfo = preferenceStore.GetOrCreate<LicenceInformationModel>(true);

            var clientAssemblyVersion = GetType().Assembly.GetName().Version.ToString();
            return licenceInfo.AgreedLicenceVersions != null && licenceInfo.AgreedLicenceVersions.Contains(clientAssemblyVersion);
        }

        private bool ConfirmExit() {
            var settings = IoC.Container.Resolve<IUserSettingsProvider>().GetSetting<OptionsModel>(m => m.Options);
            var viewModel = IoC.Container.Resolve<ShellViewModel>();
            // Exits without asking when the prompt option is off, when the shell is opening a
            // project on another server, or when it is closing because security checks failed.
            if (!settings.GeneralOptions.IsPromptOnCloseEnabled || viewModel.OpeningProjectOnAlternativeServer || viewModel.ClosingDueToFailedSecurity) {
                return true;
            }

            var dialog = IoC.Container.Resolve<IModalDialogProvider>();
            // The dialog defaults to No, and only an explicit Yes lets the window close.
            return dialog.ShowMessageBox(Resources.PromptOnCloseMessage, Resources.PromptOnCloseTitle, MessageBoxButton.YesNo, defaultResult: MessageBoxResult.No) == MessageBoxResult.Yes;
        }

        protected override void OnExit(object sender, EventArgs e) {
            // This will ensure that all Preferences are saved before application exits. 
            IoC.Container.Resolve<IUserPreferenceStore>().Flush();

            base.OnExit(sender, e);
        }

        private static void InitializeThemes() {
            ApplicationThemeHelper.ApplicationThemeName = "Seven";
        }

        private static void SetupApplicationDefaults() {
            var settings = IoC.Container.Resolve<IUserSettingsProvider>();
            var installationId = settings.GetSetting<string>(s => s.InstallationId);
            // A missing or whitespace-only id is replaced by a new GUID and stored, so later runs
            // reuse the same value.
            if (string.IsNullOrWhiteSpace(installationId)) {
                installationId = Guid.NewGuid().ToString();
                settings.StoreSetting(s => s.InstallationId, installationId);
            }

            ApplicationErrorHandler.InstallationId = installationId;
        }

        /// <summary>
        /// Sets the process render mode based on user preferences.
        /// </summary>
        private static void SetProcessRenderMode() {
            var preferenceStore = IoC.Container.Resolve<IUserPreferenceStore>();
            var userSettingsModel = preferenceStore.GetOrCreate<UserSettingsModel>();
            // Software-only rendering is chosen only when the option is true. A missing settings
            // chain or a false value leaves the render mode unchanged.
            if (userSettingsModel?.Options?.GeneralOptions?.UseSoftwareOnlyRendering ?? false) {
                RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
                Log.Information(String.Format("Client application is running with ProcessRenderMode = {0}.", RenderOptions.ProcessRenderMode));
            }
        }
    }
}
