/*
 * Stores a view's layout as ViewId, VersionNumber and a LayoutStore that the constructor creates,
 * so a new instance never starts with it null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ProjectSavePointsAnalysisViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public ProjectSavePointsAnalysisViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
