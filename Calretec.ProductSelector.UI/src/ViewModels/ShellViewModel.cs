/*
 * Top-level conductor for the application window: it owns four tab view models, keeps one of them
 * active at a time, and switches between them in response to event-aggregator messages. On
 * initialization it sets the window title and passes the saved licence key to the licence tab.
 * When the view loads, it fills Items with the tabs. It also applies the selected theme across the
 * application, switching the logo between light and dark images. Its commands quit, open the
 * network diagnostic dialog and throw a test exception. It subscribes itself in the constructor
 * and unsubscribes when deactivated.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Calretec.ProductSelector.Core.Enums;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using Calretec.ProductSelector.UI.Models.UserPreferences;
using Calretec.ProductSelector.UI.Views;
using Theme = Calretec.ProductSelector.UI.Models.UserPreferences.Theme;
using ThemeInfo = Calretec.ProductSelector.UI.Models.UserPreferences.ThemeInfo;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class ShellViewModel : Conductor<ViewModelBase>.Collection.OneActive, IHandle<ApplicationCloseRequest>,
        IHandle<ChangeTabRequest>, IHandle<LicenceKeyChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IUserPreferenceStore _userPreferenceStore;

        public ICommand QuitCommand { get; }
        public ICommand ShowServiceStatusCommand { get; }

        public ICommand SimulateExceptionForTestingCommand { get; }

        public AdvancedViewModel AdvancedViewModel { get; }

        public InstallationViewModel InstallationViewModel { get; }

        public ProductSelectorViewModel ProductSelectorViewModel { get; }

        public LicenceKeyViewModel LicenceKeyViewModel { get; }

        public ShellViewModel(IEventAggregator eventAggregator,
            IUserPreferenceStore userPreferenceStore,
            AdvancedViewModel advancedViewModel,
            InstallationViewModel installationViewModel,
            ProductSelectorViewModel productSelectorViewModel,
            LicenceKeyViewModel licenceKeyViewModel
        )
        {
            AdvancedViewModel = advancedViewModel;
            InstallationViewModel = installationViewModel;
            ProductSelectorViewModel = productSelectorViewModel;
            LicenceKeyViewModel = licenceKeyViewModel;
            _eventAggregator = eventAggregator;
            _userPreferenceStore = userPreferenceStore;
            // Subscribes itself here because it derives from Conductor rather than ViewModelBase;
            // handlers run on the thread that publishes each message.
            _eventAggregator.SubscribeOnPublishedThread(this);

            QuitCommand = new AsyncCommand(QuitAsync);
            ShowServiceStatusCommand = new AsyncCommand(ShowServiceStatusAsync);
            SimulateExceptionForTestingCommand = new DelegateCommand(SimulateExceptionForTesting);
        }

        protected override async Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            DisplayName = "Product Selector";
            // ReSharper disable once ExplicitCallerInfoArgument
            NotifyOfPropertyChange(nameof(ImagePath));

            // Passes the licence key saved in user preferences to the licence tab at startup,
            // without waiting for user input.
            var existingLicenceKey = _userPreferenceStore.GetLicenceModel().LicenceKey;
            await LicenceKeyViewModel.SetLicenceKeyAsync(existingLicenceKey);
        }

        protected override void OnViewLoaded(object view)
        {
            // Tabs are added once the view exists, in this order, so the product selector is the
            // first entry in Items.
            Items.Add(ProductSelectorViewModel);
            Items.Add(LicenceKeyViewModel);
            Items.Add(AdvancedViewModel);
            Items.Add(InstallationViewModel);
            base.OnViewLoaded(view);
        }

        public Task HandleAsync(ApplicationCloseRequest message, CancellationToken cancellationToken)
        {
            // Closes the shell in the same way as the Quit command.
            return TryCloseAsync();
        }

        public async Task HandleAsync(ChangeTabRequest message, CancellationToken cancellationToken)
        {
            await SetNewTabAsync(message.NewTab);
        }

        public Task HandleAsync(LicenceKeyChanged message, CancellationToken cancellationToken)
        {
            // Only a valid key switches to the product selector tab; an invalid key leaves the
            // current tab active.
            return message.IsValid ? ActivateItemAsync(ProductSelectorViewModel, cancellationToken) : Task.CompletedTask;
        }

        private Task SetNewTabAsync(ShellViewTabType newTab)
        {
            // Maps each tab value to its view model; an unmapped value throws
            // ArgumentOutOfRangeException.
            ViewModelBase viewModel = newTab switch
            {
                ShellViewTabType.Main => ProductSelectorViewModel,
                ShellViewTabType.LicenceKey => LicenceKeyViewModel,
                ShellViewTabType.Progress => InstallationViewModel,
                ShellViewTabType.Advanced => AdvancedViewModel,
                _ => throw new ArgumentOutOfRangeException(nameof(newTab), newTab, null)
            };

            // Passing false for closePrevious means the previous tab is deactivated but stays in
            // Items, so the user can switch back to it.
            return ChangeActiveItemAsync(viewModel, false);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Stops message delivery once the shell deactivates, matching the subscription made in
            // the constructor.
            _eventAggregator.Unsubscribe(this);
            return base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Starts with the first entry of Theme.Themes and the light logo path.
        /// </summary>
        private ThemeInfo _applicationTheme = Theme.Themes[0];
        private string _imagePath = "pack://application:,,,/Content/Logo.png";

        public ThemeInfo ApplicationTheme
        {
            get => _applicationTheme;
            set
            {
                _applicationTheme = value;
                // Sets the DevExpress application-wide theme name, so the change affects every
                // themed window, not only this view model.
                ApplicationThemeHelper.ApplicationThemeName = _applicationTheme.ThemeName;
                // Dark themes use LogoDark.png; the ImagePath setter raises the change
                // notification the view binds to.
                ImagePath = _applicationTheme.IsDark
                    ? "pack://application:,,,/Content/LogoDark.png"
                    : "pack://application:,,,/Content/Logo.png";
            }
        }

        /// <summary>
        /// Reads, through reflection on each access, the version of the assembly that contains this
        /// class.
        /// </summary>
        public static Version ProductVersion => Assembly.GetExecutingAssembly().GetName().Version;

        private async Task QuitAsync()
        {
            await TryCloseAsync();
        }

        private Task ShowServiceStatusAsync()
        {
            // ShowDialog blocks until the diagnostic window is closed, so the completed task is
            // returned only after that.
            var networkDiagnosticView = new NetworkDiagnosticView { ShowInTaskbar = false };
            networkDiagnosticView.ShowDialog();
            return Task.CompletedTask;
        }
        
        private void SimulateExceptionForTesting()
        {
            // Always throws, which lets the application's handling of unhandled exceptions be
            // tested on demand.
            throw new InvalidOperationException("Simulated Exception - generated as a result of pressing Ctrl + Shift + Alt + E");
        }

        public string ImagePath
        {
            get => _imagePath;
            private set
            {
                _imagePath = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                NotifyOfPropertyChange(nameof(ImagePath));
            }
        }

        /// <summary>
        /// Parameterless factory signature for creating a shell instance.
        /// </summary>
        public delegate ShellViewModel Factory();
    }
}
