/*
 * Keeps a view's saved grid layout string and optional font size, where a null GridFontSize means
 * none is stored.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ProjectSavePointsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }
	}
}
