using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels
{
    /// <summary>
    /// The user's options (display roundings, formats, ...) for screens to bind to, read from the
    /// user settings when the screen is made.
    /// </summary>
    public class UserOptionsViewModel : PropertyChangedBaseEx
    {
        public delegate UserOptionsViewModel Factory();

        public UserOptionsViewModel(IUserSettingsProvider userSettingsProvider)
        {
            Options = userSettingsProvider.GetSetting(m => m.Options);
        }

        public OptionsModel Options { get; }
    }
}
