using Caliburn.Micro;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ComponentDownloaders
{
    public class LicenceAgreementProcessor : ILicenceAgreementProcessor
    {
        private readonly ILicenceAgreementLocator _licenceAgreementLocator;
        private readonly IWindowManager _windowManager;

        public LicenceAgreementProcessor(ILicenceAgreementLocator licenceAgreementLocator, IWindowManager windowManager)
        {
            _licenceAgreementLocator = licenceAgreementLocator;
            _windowManager = windowManager;
        }

        /// <summary>
        /// Returns true when the archive has no licence or an empty one. Otherwise it returns the
        /// user's decision.
        /// </summary>
        public bool ProcessLicenceAgreement(byte[] zipBytes)
        {
            var licenceAgreementContent = _licenceAgreementLocator.GetLicenceAgreement(zipBytes);

            if (licenceAgreementContent == null || licenceAgreementContent.Length == 0)
            {
                //no EULA so there's nothing to accept
                return true;
            }

            return ShowLicenceAgreement(licenceAgreementContent);
        }

        private bool ShowLicenceAgreement(byte[] licenceAgreementContent)
        {
            var isAgreementAccepted = false;

            // Runs on the UI thread and blocks the calling thread until the dialog closes, so the
            // value it captures is final before it is returned.
            Execute.OnUIThread(() =>
            {
                var viewModel = new LicenceAgreementViewModel(licenceAgreementContent);

                //we need to ensure the modal is opened from the GUI thread and is modal so we can stop all other
                //install threads until they have accepted the licence for this product component
                if (_windowManager.ShowDialog(viewModel) == true)
                {
                    isAgreementAccepted = true;
                }
            });

            return isAgreementAccepted;
        }
    }
}
