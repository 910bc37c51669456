/*
 * Holds ViewId, VersionNumber and a LayoutStore that the constructor creates, so the store exists
 * on every newly built instance.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResourceFlowContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public ResourceFlowContentViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
