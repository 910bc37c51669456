using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Provides an interface for a service that allows a viewmodel to store user settings. 
	/// </summary>
	public interface IViewModelUserSettingsManager
	{
		/// <summary>
		/// Applies the saved layout to the view model when it opens.
		/// </summary>
		void InitializeSavedLayout(ViewModel viewModel);

		/// <summary>
		/// Saves the view model's current layout to user settings.
		/// </summary>
		void StoreSavedLayout(ViewModel viewModel);
	}
}
