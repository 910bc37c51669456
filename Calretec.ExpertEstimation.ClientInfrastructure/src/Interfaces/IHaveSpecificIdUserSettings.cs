using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Indicates a view that has its own specific layout such as Takeoffs view. Specific layouts are stored in grids in the <see cref="UserSettingsModel"/> where there is a collection for the layout model.
	/// </summary>
	public interface IHaveSpecificIdUserSettings
	{
		/// <summary>
		/// Builds the layout used when nothing is stored yet for this view id.
		/// </summary>
		IViewLayoutModel CreateDefaultSpecificIdLayoutModel(Guid viewId);

		/// <summary>
		/// The layout model id to track against. The layout id must be defined in <see cref="UserSettings.ViewId"/>.
		/// </summary>
		Guid LayoutModelId { get; }
	}
}
