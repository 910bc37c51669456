/*
 * Extends the options view model contract with loading from, saving into and resetting a shared
 * OptionsModel.
 */
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    public interface IAmAUserOptionsViewModel : IAmAOptionsViewModel
    {
        void LoadOptions(OptionsModel options);
        void SaveOptions(OptionsModel options);
        void ResetOptions();
    }
}
