/*
 * Wraps ViewId, VersionNumber and a LayoutStore that the constructor creates, so the store is
 * present on a newly built instance.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResourceFlowViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public ResourceFlowViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
