/*
 * Edits the stored licence key in a dialog. The key is loaded from user preferences when the
 * dialog activates, checked for format on every change, and on Ok saved, fully validated and
 * announced. Each assignment to LicenceKey trims it and runs ValidateLicence, which sets CanOk and
 * ErrorMessage. Ok publishes ProductReloadRequiredMessage, writes the key through the preference
 * store, publishes LicenceKeyChanged with the asynchronous validation result, and closes the
 * dialog.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Validation;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class LicenceKeyChangeViewModel : ViewModelBase
    {
        /// <summary>
        /// This auto-property raises no notification of its own, so ValidateLicence raises the
        /// change for it after setting it.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;


        #region Fields

        private readonly IUserPreferenceStore _userPreferenceStore;
        private string _licenceKey;

        private bool _isBusy;
        private string _busyMessage;
        /// <summary>
        /// The model is fetched once in the constructor and reused, so Ok writes into the same
        /// instance that OnActivateAsync read from before the store is saved.
        /// </summary>
        private readonly Models.UserPreferences.LicencePreferenceModel _licenceModel;
        private readonly ILicenceKeyValidator _licenceKeyValidator;

        #endregion

        public LicenceKeyChangeViewModel(
            IEventAggregator eventAggregator,
            IUserPreferenceStore userPreferenceStore, ILicenceKeyValidator licenceKeyValidator)
            : base(eventAggregator)
        {
            _userPreferenceStore = userPreferenceStore;
            _licenceModel = _userPreferenceStore.GetLicenceModel();
            _licenceKeyValidator = licenceKeyValidator;
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Assigning through the property rather than the field trims and format-checks the
            // stored key, so the Ok button state is set before the user types anything.
            LicenceKey = _licenceModel.LicenceKey;
            return Task.CompletedTask;
        }


        // ----------------------------------------------------------------
        public string LicenceKey 
        {
            get => _licenceKey;
            set
            {
                // Null stays null, and " ABC " becomes "ABC" before validation sees it.
                _licenceKey = value?.Trim();
                ValidateLicence();
            }
        }

        /// <summary>
        /// Caliburn.Micro treats this as the guard for Ok by its name. It changes only in
        /// ValidateLicence, which raises the notification for it.
        /// </summary>
        public bool CanOk { get; set; }

        public async Task Ok()
        {
            await EventAggregator.PublishOnUIThreadAsync(new ProductReloadRequiredMessage());
            UpdateLicenceKeyInPreferences();
            // Format was already checked on input. This is the full asynchronous check, and its
            // result and message go to LicenceKeyChanged listeners such as LicenceKeyViewModel.
            var result = await _licenceKeyValidator.ValidateAsync(_licenceKey);
            await EventAggregator.PublishOnCurrentThreadAsync(new LicenceKeyChanged(_licenceKey, result.Result == LicenceValidationResult.Valid, result.ErrorMessage));
            await TryCloseAsync();
        }

        private void ValidateLicence()
        {
            var validation = _licenceKeyValidator.ValidateKeyFormat(_licenceKey);
            if (validation.IsValid)
            {
                CanOk = true;
                ErrorMessage = string.Empty;
            }
            else
            {
                CanOk= false;
                ErrorMessage = validation.ErrorMessage;
            }

            NotifyOfPropertyChange(() => CanOk);
            NotifyOfPropertyChange(() => ErrorMessage);
        }

        private void UpdateLicenceKeyInPreferences()
        {
            _licenceModel.LicenceKey = _licenceKey;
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
                // BusyMessage is also notified, so a view bound to it re-reads the text whenever
                // the busy state flips.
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

        #region Nested Type - Factory
        /// <summary>
        /// LicenceKeyViewModel calls this delegate to get a fresh dialog each time Change runs.
        /// </summary>
        public delegate LicenceKeyChangeViewModel Factory();
        #endregion
    }
}
