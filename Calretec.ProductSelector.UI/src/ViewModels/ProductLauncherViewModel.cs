/*
 * Starts a requested product from its startup arguments, first offering any available upgrade of
 * that product's components when the user's saved reminder settings say it is due. On activation
 * it builds the product descriptions, finds the product by name and collects the components that
 * can upgrade. If a reminder is due it shows them and waits; otherwise it launches at once. Skip
 * saves the chosen reminder type together with a due date or the offered component versions, then
 * launches. Update and CloseButton open the shell window instead. CheckForUpgradeReminder reads
 * the same preference fields that UpdateReminder writes.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Builders;
using Calretec.ProductSelector.UI.Infrastructure;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ProductSelector.UI.Enums;
using Calretec.ProductSelector.UI.Models.UserPreferences;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class ProductLauncherViewModel : ViewModelBase
    {
        private readonly IComponentLocator _componentLocator;
        private readonly IProductDescriptionViewModelBuilder _productDescriptionViewModelBuilder;
        private readonly IWindowManager _windowManager;
        private readonly IUserPreferenceStore _userPreferenceStore;
        private readonly ILogger _logger;
        private readonly ShellViewModel.Factory _shellViewModelFactory;

        private bool _errorExists;
        private string _errorMessage;
        private StartupArgs _startupArgs;
        private bool _updateFound;
        /// <summary>
        /// Stays empty unless activation shows a reminder; UpdateReminder reads the versions to
        /// remember from it.
        /// </summary>
        public IReadOnlyCollection<ComponentDescriptionViewModel> UpgradableComponents { get; private set; } = Array.Empty<ComponentDescriptionViewModel>();
        private ProductUpgradeReminderType _selectedReminderType;

        public ProductLauncherViewModel(
            IEventAggregator eventAggregator,
            IProductDescriptionViewModelBuilder productDescriptionViewModelBuilder,
            IComponentLocator componentLocator,
            IWindowManager windowManager,
            IUserPreferenceStore userPreferenceStore,
            ILogger logger,
            ShellViewModel.Factory shellViewModelFactory) : base(eventAggregator)
        {
            _productDescriptionViewModelBuilder = productDescriptionViewModelBuilder;
            _componentLocator = componentLocator;
            _windowManager = windowManager;
            _userPreferenceStore = userPreferenceStore;
            _shellViewModelFactory = shellViewModelFactory;
            _logger = logger;
        }

        public bool UpdateFound
        {
            get => _updateFound;
            set
            {
                if (value.Equals(_updateFound))
                {
                    return;
                }

                _updateFound = value;
                NotifyOfPropertyChange(() => UpdateFound);
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                if (value == _errorMessage)
                {
                    return;
                }

                _errorMessage = value;
                NotifyOfPropertyChange(() => ErrorMessage);
            }
        }

        public bool ErrorExists
        {
            get => _errorExists;
            set
            {
                if (value.Equals(_errorExists))
                {
                    return;
                }

                _errorExists = value;
                NotifyOfPropertyChange(() => ErrorExists);
            }
        }

        protected override async System.Threading.Tasks.Task OnActivateAsync(System.Threading.CancellationToken cancellationToken)
        {
            _startupArgs = StartupArgs.ParsedStartupArgs;
            // Taken once and cleared so a later activation cannot reuse them; LaunchAsync reads
            // the stored copy.
            StartupArgs.ParsedStartupArgs = null;
            // ProductDescriptions is null on an error result, which the null-conditional lookup
            // below turns into a direct launch.
            var productDescriptionVMs = (await _productDescriptionViewModelBuilder.BuildAsync(false)).ProductDescriptions;

            var productVM = productDescriptionVMs?.FirstOrDefault(p => p.Name == _startupArgs.ProductName);
            if (productVM != null)
            {
                // Non-shell components sort before the shell one (key 0 before 1), keeping their
                // original order otherwise since OrderBy is stable.
                var upgradableComponents = productVM.Components.Where(c => c.CanUpgrade).OrderBy(item => item.IsShellComponent ? 1 : 0).ToArray();

                UpdateFound = upgradableComponents.Length > 0;

                if (UpdateFound)
                {
                    var userPreferenceModel = _userPreferenceStore.GetModel();
                     
                    // When the reminder is due, the list is published and the method returns
                    // without launching, leaving the choice to Update, Skip or CloseButton.
                    if (CheckForUpgradeReminder(productVM, userPreferenceModel))
                    {
                        UpgradableComponents = upgradableComponents;
                        NotifyOfPropertyChange(() => UpgradableComponents);
                        // Preselects the reminder type that Skip will save unless the user picks
                        // another.
                        SelectedReminderType = ProductUpgradeReminderType.RemindMeLater;

                        return;
                    }
                }
            }

            await LaunchAsync();
        }

        public ProductUpgradeReminderType SelectedReminderType
        {
            get
            {
                return _selectedReminderType;
            }
            set
            {
                _selectedReminderType = value;
                NotifyOfPropertyChange(() => SelectedReminderType);
            }
        }

        /// <summary>
        /// None always shows the reminder. RemindMeForTheNextVersion shows it only when the shell
        /// component or the component named Server, checked in that order, offers a first available
        /// version above the one saved for it. Any other type shows it once its due date has
        /// passed.
        /// </summary>
        private static bool CheckForUpgradeReminder(ProductDescriptionViewModel product, UserPreferenceModel userPreferences)
        {
            if (userPreferences.ProductUpgradeReminderType == ProductUpgradeReminderType.None)
            {
                return true;
            }

            if (userPreferences.ProductUpgradeReminderType == ProductUpgradeReminderType.RemindMeForTheNextVersion)
            {
                if (product == null)
                {
                    return false;
                }

                if (product.Components.Count == 0)
                {
                    return false;
                }

                var shell = product.Components.FirstOrDefault(c => c.IsShellComponent);
                if (shell != null)
                {
                    if (shell.Component.AvailableVersions.Count > 0)
                    {
                        if (CompareVersion(shell.Component, userPreferences.ProductUpgradeReminderShellVersion))
                        {
                            return true;
                        }
                    }
                }

                // Matched by name ignoring case, so a component named "server" also counts;
                // components that are neither the shell nor named Server play no part in this
                // check.
                var server = product.Components.FirstOrDefault(c => c.Name.Equals("Server", StringComparison.OrdinalIgnoreCase));
                if (server != null)
                {
                    if (server.Component.AvailableVersions.Count > 0)
                    {
                        if (CompareVersion(server.Component, userPreferences.ProductUpgradeReminderServerVersion))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            // Example: RemindMeTomorrow chosen on Monday at 10:00 stores a due date of Tuesday at
            // 10:00, so the prompt returns at the first activation after that; RemindMeLater
            // stores the current time, so it returns at the next activation.
            return DateTimeOffset.Now > userPreferences.ProductUpgradeReminderDueDate;
        }

      
        public async Task Update()
        {
            await LaunchShellWindowAsync();
        }

        public async Task Skip()
        {
            // Saves the reminder choice before launching, so it is kept even when the launch
            // cannot find an executable.
            UpdateReminderPreferences(SelectedReminderType);
            await LaunchAsync();
        }

        private void UpdateReminderPreferences(ProductUpgradeReminderType reminderType)
        {
            var userPreferenceModel = _userPreferenceStore.GetModel();
            userPreferenceModel.ProductUpgradeReminderType = reminderType;
            UpdateReminder(userPreferenceModel);
            _userPreferenceStore.Save();
        }

        /// <summary>
        /// Writes the reminder data for the type already set on the model. The next-version type
        /// stores the component versions and keeps them. The dated types store a due date. None
        /// stores neither. In the last two cases any saved versions are cleared.
        /// </summary>
        private void UpdateReminder(UserPreferenceModel userPreferenceModel)
        {
            if (userPreferenceModel.ProductUpgradeReminderType == ProductUpgradeReminderType.RemindMeForTheNextVersion)
            {
                foreach (var component in UpgradableComponents)
                {
                    // Each shell component writes the shell version and every other component
                    // writes the server version, so with several non-shell components the last one
                    // listed wins.
                    if (component.IsShellComponent)
                    {
                        userPreferenceModel.ProductUpgradeReminderShellVersion = component.Version.ToString();
                        continue;
                    }
                    userPreferenceModel.ProductUpgradeReminderServerVersion = component.Version.ToString();
                }

                return;
            }

            if (userPreferenceModel.ProductUpgradeReminderType != ProductUpgradeReminderType.None)
            {
                userPreferenceModel.ClearProductReminderVersions();
                // Chooses by SelectedReminderType, which equals the model's type when reached from
                // Skip; a value outside these four throws InvalidOperationException.
                userPreferenceModel.ProductUpgradeReminderDueDate = SelectedReminderType switch
                {
                    ProductUpgradeReminderType.RemindMeLater => DateTimeOffset.Now,
                    ProductUpgradeReminderType.RemindMeTomorrow => DateTimeOffset.Now.AddDays(1),
                    ProductUpgradeReminderType.RemindMeNextWeek => DateTimeOffset.Now.AddDays(7),
                    ProductUpgradeReminderType.RemindMeNextMonth => DateTimeOffset.Now.AddMonths(1),
                    _ => throw new InvalidOperationException()
                };
            }

            userPreferenceModel.ClearProductReminderVersions();
        }
        
        public async Task CloseButton()
        {
            await LaunchShellWindowAsync();
        }

        /// <summary>
        /// Looks up the installed version of the product and optional component, then the launch
        /// path for that version, starts it and closes. With no path the window stays open showing
        /// the logged error. Throws if called before activation stored the arguments.
        /// </summary>
        private async Task LaunchAsync()
        {
            if (_startupArgs == null)
            {
                throw new InvalidOperationException($"{nameof(LaunchAsync)} can only be called after startup arguments have been stored.");
            }

            var componentName = _startupArgs.ComponentName?.ToString();
            
            var version = _componentLocator.GetInstalledVersion(_startupArgs.ProductName, componentName);

            var productLocation = _componentLocator.GetLaunchLocation(
                _startupArgs.ProductName,
                componentName,
                version);

            if (!string.IsNullOrWhiteSpace(productLocation))
            {
                _logger.Debug(@"Launching {productLocation}", productLocation);
                System.Diagnostics.Process.Start(productLocation);
                await TryCloseAsync();
            }
            else
            {
                ErrorExists = true;
                ErrorMessage = $"Failed to locate executable for {_startupArgs.ProductName} {_startupArgs.ComponentName}. Please contact Calretec Support.";
                _logger.Error(ErrorMessage);
            }
        }

        private async Task LaunchShellWindowAsync()
        {
            var vm = _shellViewModelFactory();
            // Shown without awaiting before this view model closes itself.
            _windowManager.ShowWindowAsync(vm);
            await TryCloseAsync();
        }

        /// <summary>
        /// Only the first available version is compared, e.g. available 2.1.0 against a saved 2.0.5
        /// gives true. An empty saved version gives false; a badly formatted one makes the Version
        /// constructor throw.
        /// </summary>
        private static bool CompareVersion(Contracts.ComponentDescription component, string reminderVersion)
        {
            if (string.IsNullOrEmpty(reminderVersion))
            {
                return false;
            }

            // Version compares numerically part by part, so 2.10 is above 2.9; a missing part
            // counts as lower, so 2.1.0 is above 2.1.
            var availableVersion = new Version(component.AvailableVersions[0].VersionNumber.ToString());
            var parsedReminderVersion = new Version(reminderVersion);
            return availableVersion > parsedReminderVersion;
        }
    }
}
