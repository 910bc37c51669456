using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Provides an interface that declares a window has window specific user settings, stored in <see cref="UserSettingsModel"/> against a unique key defined in <see cref="Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewModelLayoutModels.WindowSpecificLayoutModel"/>. 
	/// </summary>
	public interface IHaveWindowSpecificUserSettings : IHaveUserSettings
	{
		/// <summary>
		/// Applies the stored window layout model to the window.
		/// </summary>
		void InitializeWindowSpecificUserSettings(IViewLayoutModel model);

		/// <summary>
		/// Copies the window's current settings into the model and returns it for saving.
		/// </summary>
		IViewLayoutModel StoreWindowSpecificUserSettings(IViewLayoutModel model);
	}
}
