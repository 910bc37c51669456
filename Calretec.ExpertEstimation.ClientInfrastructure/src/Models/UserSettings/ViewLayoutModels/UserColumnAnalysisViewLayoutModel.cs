/*
 * Holds ViewId, VersionNumber and a LayoutStore created by the constructor, so a new instance does
 * not start with it null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class UserColumnAnalysisViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public UserColumnAnalysisViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
