using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Indicates a view that has stored user settings/view layout
	/// </summary>
	public interface IHaveUserSettings
	{
	    /// <summary>
	    /// Builds the layout used when no stored layout exists for the view id.
	    /// </summary>
	    IViewLayoutModel CreateDefaultLayoutModel(Guid viewId);
        /// <summary>
        /// Until true, layout changes should not be stored over the saved settings.
        /// </summary>
        bool UserSettingsInitialised { get; }
    }
}
