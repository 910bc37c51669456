/*
 * Saves the grid layout string and optional font size for a view alongside ViewId and
 * VersionNumber.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SpreadsheetDefinesViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }
	}
}
