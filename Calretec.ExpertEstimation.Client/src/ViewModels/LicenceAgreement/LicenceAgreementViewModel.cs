using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.LicenceAgreement
{
    /// <summary>
    /// The end-user licence agreement shown before this client version is used: the user can tick
    /// acceptance only after reading to the end (the view sets CanAcceptLicence), and continuing
    /// records the accepted client version in the user's licence information, which the client
    /// checks on close (AppBootstrapper.HasAcceptedLicence).
    /// </summary>
    public class LicenceAgreementViewModel : PopupViewModel
    {
        private readonly IUserPreferenceStore _userPreferenceStore;
        private bool _canAcceptLicence;
        private bool _acceptLicence;

        public LicenceAgreementViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore)
            : base(clientEventBroker, securityProvider)
        {
            _userPreferenceStore = userPreferenceStore;
            DisplayName = "Calretec End-User Licence Agreement";
        }

        /// <summary>
        /// Set once the agreement has been scrolled to its end.
        /// </summary>
        public bool CanAcceptLicence
        {
            get => _canAcceptLicence;
            set
            {
                if (_canAcceptLicence == value) return;
                _canAcceptLicence = value;
                NotifyOfPropertyChange(nameof(CanAcceptLicence));
            }
        }

        public bool AcceptLicence
        {
            get => _acceptLicence;
            set
            {
                // Acceptance cannot be ticked before the agreement has been read.
                if (_acceptLicence == value || (value && !CanAcceptLicence)) return;
                _acceptLicence = value;
                NotifyOfPropertyChange(nameof(AcceptLicence));
                NotifyOfPropertyChange(nameof(CanContinue));
            }
        }

        public bool CanContinue => AcceptLicence;

        /// <summary>
        /// Records this client version as accepted and closes with a positive result.
        /// </summary>
        public void Continue()
        {
            if (!CanContinue) return;

            var version = typeof(LicenceAgreementViewModel).Assembly.GetName().Version.ToString();
            var licenceInformation = _userPreferenceStore.GetOrCreate<LicenceInformationModel>(true);
            licenceInformation.AgreedLicenceVersions ??= new System.Collections.Generic.List<string>();
            if (!licenceInformation.AgreedLicenceVersions.Contains(version))
            {
                licenceInformation.AgreedLicenceVersions.Add(version);
                _userPreferenceStore.AddOrUpdate(licenceInformation, true);
            }

            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
