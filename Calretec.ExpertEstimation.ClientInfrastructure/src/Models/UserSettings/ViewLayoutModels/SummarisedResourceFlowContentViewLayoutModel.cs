/*
 * Carries ViewId, VersionNumber and a LayoutStore that its constructor creates, so a newly built
 * instance already holds a store.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SummarisedResourceFlowContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public SummarisedResourceFlowContentViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
