/*
 * Keeps a grid layout and optional font size for one Id, plus a ShowParentRows flag that starts
 * false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorDetailsSpecificIdViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }

		public Guid Id { get; set; }

		public bool ShowParentRows { get; set; }
	}
}
