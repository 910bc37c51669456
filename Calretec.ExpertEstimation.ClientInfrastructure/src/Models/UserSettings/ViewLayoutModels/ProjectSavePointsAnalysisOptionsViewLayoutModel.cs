/*
 * Holds two layout models for one view. The first is a container whose LayoutStore is created in
 * its constructor, so it is not null on a new instance. The second is a per-Id model that adds
 * only an Id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ProjectSavePointsAnalysisOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public ProjectSavePointsAnalysisOptionsViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}

	public class ProjectSavePointsAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public Guid Id { get; set; }
	}
}
