/*
 * Holds ViewId, VersionNumber and a LayoutStore created in the constructor, so a newly built
 * instance already has one.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class UserColumnOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public UserColumnOptionsViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
