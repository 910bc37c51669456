/*
 * Shows a popup that asks the user whether to send usage data and records the answer in user
 * settings. Accept and Decline both write the choice, mark the popup as completed successfully and
 * return a result that closes this screen. Declining therefore counts as an answer rather than a
 * cancel.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.UsageReporting
{
    public class UsageReportingOptInViewModel : PopupViewModel
    {
        private readonly IUserSettingsProvider _settingsProvider;

        public UsageReportingOptInViewModel(IClientEventBroker clientEventBroker, IUserSettingsProvider settingsProvider, ISecurityProvider securityProvider) 
            : base(clientEventBroker, securityProvider)
        {
            _settingsProvider = settingsProvider;

            // Nothing needs loading, so the popup is ready as soon as it is constructed.
            IsReady = true;
        }

        public override string DisplayName => "Help us improve Expert Estimation!";

        public IResult Accept()
        {
            UpdateUserSettings(true);

            CompletedSuccessfully = true;

            return Close.Screen(this);
        }

        public IResult Decline()
        {
            UpdateUserSettings(false);

            CompletedSuccessfully = true;

            return Close.Screen(this);
        }

        private void UpdateUserSettings(bool optInToUsageReporting)
        {
            // The setting is typed bool?, but this popup only ever stores true or false.
            _settingsProvider.StoreSetting<bool?>(s => s.OptInToUsageReporting, optInToUsageReporting);
        }
    }
}
