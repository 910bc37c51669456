/*
 * Stores a list view's grid layout string and optional font size, keyed by ViewId and
 * VersionNumber.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorComparisonsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }
	}
}
