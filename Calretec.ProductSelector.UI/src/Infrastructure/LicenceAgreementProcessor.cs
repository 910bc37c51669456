/*
 * Decides whether a package may proceed, based on the licence agreement it may contain. The
 * locator looks for the agreement inside the zip bytes. With none found, the answer is yes at
 * once. Otherwise a modal dialog is shown on the UI thread through the injected window manager,
 * which is a ThemedWindowManager when resolved from IoC. The answer is true only when that dialog
 * closes with a true result.
 */
using Caliburn.Micro;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.UI.ViewModels;
using Serilog;
using System;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public sealed class LicenceAgreementProcessor : ILicenceAgreementProcessor
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ILicenceAgreementLocator _licenceAgreementLocator;
        private readonly IWindowManager _windowManager;

        #region Constructors

        public LicenceAgreementProcessor(
            IEventAggregator eventAggregator,
            ILicenceAgreementLocator licenceAgreementLocator,
            IWindowManager windowManager)
        {
            _eventAggregator = eventAggregator;
            _licenceAgreementLocator = licenceAgreementLocator;
            _windowManager = windowManager;
        }

        #endregion Constructors

        public async Task<bool> ProcessLicenceAgreementAsync(byte[] zipBytes)
        {
            // A package without an agreement counts as accepted, so callers can treat true as
            // "continue" in both cases.
            if (!_licenceAgreementLocator.TryGetLicenceAgreement(zipBytes, out var licenceAgreementContent))
            {
                Log.Information("Zip does not contain EULA, will continue.");
                return true;
            }

            // ConfigureAwait(false) means the caller may resume off the UI thread, so the dialog
            // work itself is marshalled in ShowLicenceAgreementAsync.
            return await this.ShowLicenceAgreementAsync(licenceAgreementContent).ConfigureAwait(false);
        }

        #region Private methods

        private async Task<bool> ShowLicenceAgreementAsync(byte[] licenceAgreementContent)
        {
            // The UI-thread lambda writes to this local. The call below is awaited, so the value
            // is final by the time it is returned.
            var isAgreementAccepted = false;

            await Execute.OnUIThreadAsync(async () =>
            {
                var viewModel = new LicenceAgreementViewModel(_eventAggregator,
                    licenceAgreementContent);
                // An ExpandoObject is also an IDictionary of string to object, so it fits the
                // settings parameter. Caliburn applies each key to a property of the created
                // window with the same name, HeaderBackground included.
                dynamic settings = new ExpandoObject();
                settings.HeaderBackground = (SolidColorBrush)new BrushConverter().ConvertFrom("#4493C5");
                settings.ResizeMode = ResizeMode.CanResizeWithGrip;
                settings.Background = Brushes.White;

                // The dialog gives a nullable bool. False and null (for example, closing the
                // window) both leave the agreement unaccepted.
                if ((bool?)await _windowManager.ShowDialogAsync(viewModel,
                    settings: settings) == true)
                {
                    isAgreementAccepted = true;
                }
            });

            return isAgreementAccepted;
        }

        #endregion Private methods
    }
}
