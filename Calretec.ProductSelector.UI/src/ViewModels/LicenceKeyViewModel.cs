/*
 * Backs the view titled Licence Key. It shows the current key, whether that key passed validation
 * and the validator's message, and it opens the change dialog. LicenceKeyChanged from the dialog
 * brings an already computed result, while UserReloadMessageRequest and SetLicenceKeyAsync run the
 * validator themselves. All three paths end in UpdateKeyStatus, which sets the key, HasError with
 * its inverse IsValid, IsInvalidLicenceKey and ErrorMessage together so the flags agree.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Validation;
using Calretec.ProductSelector.UI.Messages;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public sealed class LicenceKeyViewModel : ViewModelBase, IHandle<LicenceKeyChanged>, IHandle<UserReloadMessageRequest>
    {
        #region Fields

        private readonly IWindowManager _windowManager;
        private readonly ILicenceKeyValidator _licenceKeyValidator;
        /// <summary>
        /// This builds a fresh LicenceKeyChangeViewModel on each Change call, and that dialog loads
        /// the stored key when it activates.
        /// </summary>
        private readonly LicenceKeyChangeViewModel.Factory _licenceKeyChangeViewModelFactory;
        private bool _isBusy;
        private string _busyMessage;
        private string _licenceKey;
        private bool _hasError;
        private string _errorMessage;

        #endregion

        public LicenceKeyViewModel(
            IEventAggregator eventAggregator,
            IWindowManager windowManager,
            ILicenceKeyValidator licenceKeyValidator,
            LicenceKeyChangeViewModel.Factory licenceKeyChangeViewModelFactory) : base(eventAggregator)
        {
            _windowManager = windowManager;
            _licenceKeyValidator = licenceKeyValidator;
            _licenceKeyChangeViewModelFactory = licenceKeyChangeViewModelFactory;
            DisplayName = "Licence Key";
        }

        public string LicenceKey
        {
            get => _licenceKey;
            set
            {
                // The setter trims but does not validate; validity is set only through
                // UpdateKeyStatus.
                _licenceKey = value?.Trim();
                NotifyOfPropertyChange(nameof(LicenceKey));
            }
        }

        public bool HasError
        {
            get => _hasError;
            set
            {
                _hasError = value;
                NotifyOfPropertyChange(nameof(HasError));
                // IsValid is computed from the same field, so it is notified every time HasError
                // is set.
                NotifyOfPropertyChange(() => IsValid);
            }
        }

        public bool IsValid => !_hasError;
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
        /// Caliburn.Micro uses this as the guard for Change by its name, allowing Change only while
        /// not busy.
        /// </summary>
        public bool CanChange => IsBusy == false;

        public void Change()
        {
            // The dialog window is created and shown on the UI thread, where the window manager
            // must run.
            Execute.OnUIThread(() =>
            {
                var viewModel = _licenceKeyChangeViewModelFactory();
                dynamic settings = new System.Dynamic.ExpandoObject();
                // These settings go to the window manager as window properties, so the dialog
                // opens at a fixed size.
                settings.ResizeMode = ResizeMode.NoResize;

                // Change does not wait on the dialog. The new key comes back as the
                // LicenceKeyChanged message that the dialog's Ok publishes.
                _windowManager.ShowDialogAsync(viewModel, settings: settings);
            });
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

        #region Implementation of IHandle<in LicenceKeyChanged>

        public Task HandleAsync(LicenceKeyChanged message, CancellationToken cancellationToken)
        {
            // The validity and message computed by the dialog are used here instead of validating
            // again.
            UpdateKeyStatus(message.LicenceKey, message.IsValid, message.ErrorMessage);
            NotifyOfPropertyChange(() => LicenceKey);
            return Task.CompletedTask;
        }

        #endregion

        public async Task HandleAsync(UserReloadMessageRequest message, CancellationToken cancellationToken)
        {
            // Re-validates the key already shown and refreshes every status field from the new
            // result.
            await UpdateLicenseKey(LicenceKey);
        }

        /// <summary>
        /// Callers holding a key from elsewhere go through the same validate-then-update path as a
        /// reload.
        /// </summary>
        public async Task SetLicenceKeyAsync(string licenceKey)
        {
          await UpdateLicenseKey(licenceKey);
        }

        private async Task UpdateLicenseKey(string licenceKey)
        {
            // For example, any result other than Valid gives isValid false, so HasError becomes
            // true, IsValid false, IsInvalidLicenceKey true, and ErrorMessage takes the
            // validator's message.
            var result = await _licenceKeyValidator.ValidateAsync(licenceKey);
            UpdateKeyStatus(licenceKey, result.Result == LicenceValidationResult.Valid, result.ErrorMessage);
            NotifyOfPropertyChange(nameof(UpdateLicenseKey));
            IsInvalidLicenceKey = result.Result != LicenceValidationResult.Valid;
        }

        /// <summary>
        /// LicenceKey is set first so its trimming applies and the view is notified. A valid result
        /// blanks the message rather than keeping an old one.
        /// </summary>
        private void UpdateKeyStatus(string licenceKey, bool isValid, string errorMessage)
        {
            LicenceKey = licenceKey;
            IsInvalidLicenceKey = !isValid;
            if (isValid)
            {
                HasError = false;
                ErrorMessage = string.Empty;
            }
            else
            {
                HasError = true;
                ErrorMessage = errorMessage;
            }
        }
        private bool _isInvalidLicenceKey;

        /// <summary>
        /// This carries the same information as HasError for bindings that need the inverse of
        /// IsValid. It is set on every status update and notified even when the value is unchanged.
        /// </summary>
        public bool IsInvalidLicenceKey
        {
            get => _isInvalidLicenceKey;
            set
            {
                _isInvalidLicenceKey = value;
                NotifyOfPropertyChange(nameof(IsInvalidLicenceKey));
            }
        }
    }
}
