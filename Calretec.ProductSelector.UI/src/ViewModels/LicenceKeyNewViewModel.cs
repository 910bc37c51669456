/*
 * Collects a first licence key and, once it is accepted, opens the main shell window. LicenceKey's
 * setter rejects blank input at once and otherwise starts full asynchronous validation. Both that
 * validation and HasValidationError feed HasError, which CanOk mirrors. Ok validates again before
 * acting, then saves the key, shows the shell, and closes this window. If the key or either of two
 * installed components fails the check, it asks the shell to switch to its licence key tab.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Validation;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using Calretec.ProductSelector.UI.Models.UserPreferences;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class LicenceKeyNewViewModel : ViewModelBase
        {
            #region Fields

            /// <summary>
            /// Both the blank-input path and the HasValidationError path use this text, so they
            /// show the same message.
            /// </summary>
            private const string PleaseEnterAValidLicenceKey = "Please enter a valid licence key.";
            private readonly IUserPreferenceStore _userPreferenceStore;
            private readonly IWindowManager _windowManager;
            private readonly ILicenceKeyValidator _licenceKeyValidator;

            private readonly IComponentLocator _componentLocator;
            /// <summary>
            /// Ok calls this to build the shell window that is shown once the key is accepted.
            /// </summary>
            private readonly ShellViewModel.Factory _shellViewModelFactory;
            private string _licenceKey;
            private bool _isBusy;
            private string _busyMessage;
            private bool _hasError;
            private string _errorMessage;
            private bool _hasValidationError;

            #endregion

            public LicenceKeyNewViewModel(
                IEventAggregator eventAggregator,
                IWindowManager windowManager,
                IUserPreferenceStore userPreferenceStore,
                ILicenceKeyValidator licenceKeyValidator,
                IComponentLocator componentLocator,
                ShellViewModel.Factory shellViewModelFactory) : base(eventAggregator)
            {
                _userPreferenceStore = userPreferenceStore;
                _windowManager = windowManager;
                _licenceKeyValidator = licenceKeyValidator;
                _componentLocator = componentLocator;
                _shellViewModelFactory = shellViewModelFactory;
            }

            public string LicenceKey
            {
                get => _licenceKey;
                set
                {
                    // Null input stays null and counts as blank on the next line, as does
                    // whitespace-only input, which trims to an empty string.
                    _licenceKey = value?.Trim();

                    if (string.IsNullOrWhiteSpace(_licenceKey))
                    {
                        HasError = true;
                        ErrorMessage = PleaseEnterAValidLicenceKey;
                    }
                    else
                    {
                        // The setter does not wait for the result, so HasError and ErrorMessage
                        // change later, when the validator's task finishes.
                        ValidateLicenceKeyAsync();
                    }
                }
            }

            /// <summary>
            /// Runs the validator's full check on the current key. A Valid result clears the flag
            /// and the message; any other result sets the flag and the validator's message.
            /// </summary>
            private async Task ValidateLicenceKeyAsync()
            {
                var result = await _licenceKeyValidator.ValidateAsync(_licenceKey);
                if (result.Result == LicenceValidationResult.Valid)
                {
                    HasError = false;
                    ErrorMessage = string.Empty;
                }
                else
                {
                    HasError = true;
                    ErrorMessage = result.ErrorMessage;
                }
            }

            /// <summary>
            /// Caliburn.Micro uses this as the guard for Ok by its name, and HasError's setter
            /// raises the change for it.
            /// </summary>
            public bool CanOk => !_hasError;

            public bool HasError
            {
                get => _hasError;
                set
                {
                    // The value is set and notified even when unchanged, so repeated validation
                    // results always refresh the bound state.
                    _hasError = value;
                    NotifyOfPropertyChange(nameof(HasError));
                    NotifyOfPropertyChange(() => CanOk);
                }
            }

            public string ErrorMessage
            {
                get => _errorMessage;
                private set
                {
                    _errorMessage = value;
                    NotifyOfPropertyChange(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Going true forces the blank-key error. Going false clears only this flag and leaves
            /// HasError and ErrorMessage for the next validation to reset.
            /// </summary>
            public bool HasValidationError
            {
                get => _hasValidationError;
                set
                {
                    // Assigning the same value again does nothing, so the forced error is not
                    // re-applied.
                    if (_hasValidationError == value) { return; }
                    _hasValidationError = value;
                    if (_hasValidationError)
                    {
                        HasError = true;
                        ErrorMessage = PleaseEnterAValidLicenceKey;
                    }

                    NotifyOfPropertyChange(nameof(HasValidationError));
                }
            }

            public async Task Ok()
            {
                // Ok re-checks here so it acts on the current key, whatever state a validation
                // started by typing is in.
                await ValidateLicenceKeyAsync();
                if (!HasError)
                {
                    // Saving comes first, so the key is kept even when the later check sends the
                    // user to the licence tab.
                    UpdateLicenceKeyInPreferences();
                    var shell = _shellViewModelFactory();
                    _windowManager.ShowWindowAsync(shell);

                    TryCloseAsync();
                    // A null version for either component is treated below the same way as an
                    // invalid key.
                    var seShellInstalledVersion = _componentLocator.GetInstalledVersion("Expert Estimation", "Shell");
                    var seInstalledVersion = _componentLocator.GetInstalledVersion("Expert Estimation", "Server");
                    var validationResult = await _licenceKeyValidator.ValidateAsync(LicenceKey);

                    // For example, a Valid key with the Server lookup returning null still
                    // publishes the request, so the shell switches to its licence key tab.
                    if (validationResult.Result != LicenceValidationResult.Valid || seInstalledVersion == null || seShellInstalledVersion == null)
                    {
                        await EventAggregator.PublishOnUIThreadAsync(new ChangeTabRequest(Core.Enums.ShellViewTabType.LicenceKey));
                    }
                }
            }

            public async Task Cancel()
            {
                await TryCloseAsync();
            }

            private void UpdateLicenceKeyInPreferences()
            {
                // The model is read from the store on each call, and the whole store is saved
                // after the key is set.
                var licenceModel = _userPreferenceStore.GetLicenceModel();
                licenceModel.LicenceKey = _licenceKey;
                _userPreferenceStore.Save();
            }


            public bool IsBusy
            {
                get => _isBusy;
                set
                {
                    if (value.Equals(_isBusy))
                    {
                        return;
                    }

                    _isBusy = value;
                    NotifyOfPropertyChange(() => IsBusy);
                    // BusyMessage is also notified, so its binding refreshes whenever the busy
                    // state changes.
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }

            public string BusyMessage
            {
                get => _busyMessage;
                set
                {
                    if (value == _busyMessage)
                    {
                        return;
                    }

                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }
    }
