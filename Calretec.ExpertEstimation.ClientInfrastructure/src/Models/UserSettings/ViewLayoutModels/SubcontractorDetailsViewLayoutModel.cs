/*
 * Wraps a LayoutStore created in the constructor and carries the
 * ViewLayoutModelMinimumClientVersion attribute with the same version string as the quote layout
 * model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	[ViewLayoutModelMinimumClientVersion("1.24.1.0")]
	public class SubcontractorDetailsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
	{
		public SubcontractorDetailsViewLayoutModel()
		{
			IdSpecificViewLayoutModels = new LayoutStore();
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
