/*
 * Decides on activation whether to start the requested product executable straight away or to wait
 * for the user. It reads the startup arguments once, and it skips the prompt while a saved "remind
 * me tomorrow" choice is still within its day. Skip saves that choice and launches; Update and
 * CloseButton open the shell window and close this one instead. When no executable is found, the
 * view model stays open and exposes the error through ErrorExists and ErrorMessage.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Infrastructure;
using Serilog;
using System;
using Calretec.ProductSelector.UI.Models.UserPreferences;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class ProductLauncherInvalidLicenceKeyViewModel : ViewModelBase
    {
        private readonly IComponentLocator _componentLocator;
        private readonly IWindowManager _windowManager;
        private readonly IUserPreferenceStore _userPreferenceStore;
        private readonly ILogger _logger;
        private readonly ShellViewModel.Factory _shellViewModelFactory;

        private bool _errorExists;
        private string _errorMessage;
        private StartupArgs _startupArgs;
        private bool _remindMeTomorrow;

        public ProductLauncherInvalidLicenceKeyViewModel(
            IEventAggregator eventAggregator,
            IComponentLocator componentLocator,
            IWindowManager windowManager,
            IUserPreferenceStore userPreferenceStore,
            ILogger logger,
            ShellViewModel.Factory shellViewModelFactory) : base(eventAggregator)
        {
            _componentLocator = componentLocator;
            _windowManager = windowManager;
            _userPreferenceStore = userPreferenceStore;
            _shellViewModelFactory = shellViewModelFactory;
            _logger = logger;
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

        protected override async Task OnActivateAsync(System.Threading.CancellationToken cancellationToken)
        {
            // The static arguments are taken and then cleared, so only this activation consumes
            // them and LaunchAsync relies on the stored copy.
            _startupArgs = StartupArgs.ParsedStartupArgs;
            StartupArgs.ParsedStartupArgs = null;

            if (ShouldLaunch(_userPreferenceStore.GetModel()))
            {
                await LaunchAsync();
            }
        }

        public bool RemindMeTomorrow
        {
            get
            {
                return _remindMeTomorrow;
            }
            set
            {
                _remindMeTomorrow = value;
                NotifyOfPropertyChange(() => RemindMeTomorrow);
            }
        }

        private static bool ShouldLaunch(UserPreferenceModel userPreferenceModel)
        {
            // Both conditions must hold: the flag saved by Skip must be true, and the due date,
            // one day after that Skip, must not yet have passed.
            return userPreferenceModel.ProductLauncherInvalidLicenceKeyRemindMeTomorrow && DateTimeOffset.Now < userPreferenceModel.ProductLauncherReminderDueDate;
        }

      
        public async Task Update()
        {
            await LaunchShellWindowAsync();
        }

        public async Task Skip()
        {
            var userPreferenceModel = _userPreferenceStore.GetModel();
            // The flag is saved as the checkbox stands, so unticking it means the prompt shows
            // again next time even though a due date is still written.
            userPreferenceModel.ProductLauncherInvalidLicenceKeyRemindMeTomorrow = RemindMeTomorrow;
            userPreferenceModel.ProductLauncherReminderDueDate = DateTimeOffset.Now.AddDays(1);
            _userPreferenceStore.Save();
            await LaunchAsync();
        }

        public async Task CloseButton()
        {
            await LaunchShellWindowAsync();
        }

        /// <summary>
        /// Looks up the installed version of the product and optional component, then the launch
        /// path for that version, and starts it as a process before closing. Throws if called
        /// before OnActivateAsync stored the arguments.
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
                // On failure the window stays open so the bound error can be shown; the message is
                // also logged.
                ErrorExists = true;
                ErrorMessage = $"Failed to locate executable for {_startupArgs.ProductName} {_startupArgs.ComponentName}. Please contact Calretec Support.";
                _logger.Error(ErrorMessage);
            }
        }

        private async Task LaunchShellWindowAsync()
        {
            var vm = _shellViewModelFactory();
            // The window is shown without awaiting before this view model closes itself.
            _windowManager.ShowWindowAsync(vm);
            await TryCloseAsync();
        }
    }
}
