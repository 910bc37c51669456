/*
 * Keeps a grid layout string and nullable font size for one Id, alongside the ViewId and
 * VersionNumber.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResultsAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }

		public Guid Id { get; set; }
	}
}
