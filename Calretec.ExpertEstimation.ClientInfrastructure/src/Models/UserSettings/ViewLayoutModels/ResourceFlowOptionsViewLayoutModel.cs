/*
 * Stores ViewId, VersionNumber and a LayoutStore created in the constructor, so a new instance
 * holds a store from the start.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResourceFlowOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public ResourceFlowOptionsViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
